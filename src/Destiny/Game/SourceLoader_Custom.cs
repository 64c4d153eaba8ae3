/*
 * Converts lists of game data records to and from one flat binary layout, and reads them back from
 * it, using a single cursor `pos` over a single byte array `buff`. The primitive readers (`r…`)
 * and writers (`write` overloads) each move `pos` past the value they handle. Each `LoadSource_X`
 * or `SaveSource_X` method first calls `Reset`, then walks the record fields in a fixed order.
 * Each layout starts with a 4-byte record count. Lists inside a record are a 4-byte count followed
 * by the items, and strings are a 2-byte length followed by UTF-8 bytes. Because the cursor and
 * buffer are instance state, each call replaces whatever an earlier call left, so one instance
 * serves one load or save at a time.
 */
using System;
using System.Collections.Generic;
using System.Text;
namespace Destiny.Game
{
    public partial class SourceLoader_Custom
    {
        /// <summary>
        /// Only the string constructor assigns this; the parameterless constructor leaves it null.
        /// </summary>
        private string baseDir;

        /// <summary>
        /// Byte offset of the next read or write in `buff`. Every reader and writer advances it by
        /// the size of the value it handled. Save methods also use its final value as the length of
        /// the output.
        /// </summary>
        private int pos;

        /// <summary>
        /// Load methods point this at the caller's array, which is assigned directly and not
        /// copied. Save methods point it at a fresh scratch array. It is public, so outside code
        /// can see or replace the array between calls.
        /// </summary>
        public byte[] buff;

        /// <summary>
        /// Starts with the cursor at zero and an empty buffer, the same state `Reset` produces.
        /// </summary>
        public SourceLoader_Custom()
        {
            this.pos = 0;
            this.buff = new byte[0];
        }

        /// <summary>
        /// Same starting state as the parameterless constructor, and also stores `_baseDir`.
        /// </summary>
        public SourceLoader_Custom(string _baseDir)
        {
            this.pos = 0;
            this.buff = new byte[0];
            this.baseDir = _baseDir;
        }

        /// <summary>
        /// Every Load and Save method calls this first, so a cursor or buffer left over from an
        /// earlier call cannot shift the new one.
        /// </summary>
        public void Reset()
        {
            this.pos = 0;
            this.buff = new byte[0];
        }

        /// <summary>
        /// Reads a 16-bit signed value at the cursor, in the byte order `BitConverter` uses on the
        /// running machine.
        /// </summary>
        public short rshort()
        {
            // The cursor moves first, and the read then uses `pos - 2`, the old cursor. For
            // example, with `pos` at 10 the bytes at 10 and 11 are read and `pos` ends at 12.
            this.pos += 2;
            return BitConverter.ToInt16(this.buff, this.pos - 2);
        }

        /// <summary>
        /// Unsigned 16-bit read. `rstring` uses this to read its length prefix, and `write(ushort)`
        /// produces the matching two bytes.
        /// </summary>
        public ushort rushort()
        {
            this.pos += 2;
            return BitConverter.ToUInt16(this.buff, this.pos - 2);
        }

        /// <summary>
        /// Reads four bytes as a signed int. Starting at `pos` 0 it reads bytes 0 to 3 and leaves
        /// `pos` at 4. Every record count, list count, int field and enum field in the Load methods
        /// goes through this.
        /// </summary>
        public int rint()
        {
            this.pos += 4;
            return BitConverter.ToInt32(this.buff, this.pos - 4);
        }

        /// <summary>
        /// Reads eight bytes as a signed long, after moving the cursor by eight.
        /// </summary>
        public long rlong()
        {
            this.pos += 8;
            return BitConverter.ToInt64(this.buff, this.pos - 8);
        }

        /// <summary>
        /// Returns the single byte at the cursor and moves it by one.
        /// </summary>
        public byte rbyte()
        {
            this.pos++;
            return this.buff[this.pos - 1];
        }

        /// <summary>
        /// Reads a string stored as a 2-byte unsigned length followed by that many UTF-8 bytes. For
        /// "abc" that is the length 3 and then three bytes, five bytes in all.
        /// </summary>
        public string rstring()
        {
            // The length counts UTF-8 bytes, not characters, so a non-ASCII character takes more
            // than one unit of it.
            ushort len = this.rushort();
            byte[] strBuff = new byte[len];
            // Copies exactly `len` bytes starting just after the prefix. A length of zero copies
            // nothing and yields an empty string.
            Buffer.BlockCopy(this.buff, this.pos, strBuff, 0, strBuff.Length);
            string str = Encoding.UTF8.GetString(strBuff);
            // The cursor moves past the text only after decoding, so the next field starts right
            // after the last byte of the string.
            this.pos += strBuff.Length;
            return str;
        }

        /// <summary>
        /// Unsigned 32-bit read, four bytes.
        /// </summary>
        public uint ruint()
        {
            this.pos += 4;
            return BitConverter.ToUInt32(this.buff, this.pos - 4);
        }

        /// <summary>
        /// Reads four bytes as a single-precision float. The Ability layout uses this for range and
        /// time fields.
        /// </summary>
        public float rfloat()
        {
            this.pos += 4;
            return BitConverter.ToSingle(this.buff, this.pos - 4);
        }

        /// <summary>
        /// Reads eight bytes as a double-precision float.
        /// </summary>
        public double rdouble()
        {
            this.pos += 8;
            return BitConverter.ToDouble(this.buff, this.pos - 8);
        }

        /// <summary>
        /// Reads one byte as a bool. `BitConverter.ToBoolean` gives true for any nonzero byte, so
        /// only 0 reads back as false.
        /// </summary>
        public bool rbool()
        {
            this.pos++;
            return BitConverter.ToBoolean(this.buff, this.pos - 1);
        }

        /// <summary>
        /// Reads a count at the cursor, then calls `cellRead` that many times, and leaves reading
        /// each element to the callback through this same cursor.
        /// </summary>
        public void rArray(Action cellRead, int lenSize = 1)
        {
            int len = 0;

            // A `lenSize` of 1 reads a one-byte count (0 to 255) and 2 reads a two-byte count (0
            // to 65,535). Any other value reads no count and leaves `len` at 0, so the callback
            // never runs.
            if (lenSize == 1)
            {
                len = this.rbyte();
            }
            else if (lenSize == 2)
            {
                len = this.rushort();
            }
            // The callback itself must advance `pos` for each element; this loop only repeats it.
            for (int i = 0; i < len; ++i)
            {
                cellRead.Invoke();
            }
        }

        /// <summary>
        /// Writes four bytes at the cursor. An integer literal such as the `0` that Save methods
        /// write for a null list resolves to this overload, so it takes the same four bytes that
        /// `rint` reads back.
        /// </summary>
        public void write(int value)
        {
            int size = 4;
            byte[] tmp = BitConverter.GetBytes(value);
            // The target array must have four free bytes at `pos`. The Save methods rely on their
            // 12 MiB scratch buffer for this room.
            Buffer.BlockCopy(tmp, 0, this.buff, this.pos, size);
            this.pos += size;
        }

        /// <summary>
        /// Four-byte unsigned write, the counterpart of `ruint`.
        /// </summary>
        public void write(uint value)
        {
            int size = 4;
            byte[] tmp = BitConverter.GetBytes(value);
            Buffer.BlockCopy(tmp, 0, this.buff, this.pos, size);
            this.pos += size;
        }

        /// <summary>
        /// Two-byte signed write, the counterpart of `rshort`.
        /// </summary>
        public void write(short value)
        {
            int size = 2;
            byte[] tmp = BitConverter.GetBytes(value);
            Buffer.BlockCopy(tmp, 0, this.buff, this.pos, size);
            this.pos += size;
        }

        /// <summary>
        /// Two-byte unsigned write. `write(string)` calls this for its length prefix, which pairs
        /// with the `rushort` in `rstring`.
        /// </summary>
        public void write(ushort value)
        {
            int size = 2;
            byte[] tmp = BitConverter.GetBytes(value);
            Buffer.BlockCopy(tmp, 0, this.buff, this.pos, size);
            this.pos += size;
        }

        /// <summary>
        /// Eight-byte write, the counterpart of `rlong`.
        /// </summary>
        public void write(long value)
        {
            int size = 8;
            byte[] tmp = BitConverter.GetBytes(value);
            Buffer.BlockCopy(tmp, 0, this.buff, this.pos, size);
            this.pos += size;
        }

        /// <summary>
        /// Writes a string in the same form `rstring` reads: a 2-byte byte-length, then the UTF-8
        /// bytes.
        /// </summary>
        public void write(string str)
        {
            // A null string is stored as an empty one, so after a round trip it comes back as ""
            // rather than null.
            if (str == null)
            {
                str = string.Empty;
            }

            byte[] strBuff = Encoding.UTF8.GetBytes(str);
            // The prefix is two bytes wide, so the encoded text has room for at most 65,535 bytes.
            ushort len = (ushort)strBuff.Length;
            // `len` is a `ushort`, so this call resolves to `write(ushort)` and emits two bytes,
            // not four.
            this.write(len);

            // Each element is a `byte`, so every call resolves to `write(byte)` and stores exactly
            // one byte.
            for (int i = 0; i < len; ++i)
            {
                this.write(strBuff[i]);
            }
        }

        /// <summary>
        /// Stores one byte and moves the cursor by one.
        /// </summary>
        public void write(byte value)
        {
            this.buff[this.pos] = value;
            this.pos++;
        }

        /// <summary>
        /// Four-byte float write, the counterpart of `rfloat`.
        /// </summary>
        public void write(float value)
        {
            int size = 4;
            byte[] tmp = BitConverter.GetBytes(value);
            Buffer.BlockCopy(tmp, 0, this.buff, this.pos, size);
            this.pos += 4;
        }

        /// <summary>
        /// Eight-byte double write, the counterpart of `rdouble`.
        /// </summary>
        public void write(double value)
        {
            int size = 8;
            byte[] tmp = BitConverter.GetBytes(value);
            Buffer.BlockCopy(tmp, 0, this.buff, this.pos, size);
            this.pos += 8;
        }

        /// <summary>
        /// `BitConverter.GetBytes(bool)` returns one byte, 1 for true and 0 for false, and `rbool`
        /// reads it back.
        /// </summary>
        public void write(bool value)
        {
            int size = 1;
            byte[] tmp = BitConverter.GetBytes(value);
            Buffer.BlockCopy(tmp, 0, this.buff, this.pos, size);
            this.pos += 1;
        }

        /// <summary>
        /// Parses a buffer of `AbilityCastAISource` records: a 4-byte count, then each record's
        /// fields in exactly the order `SaveSource_AbilityCastAISource` writes them. A record with
        /// Name "Fire" and Value ["a", "bc"] takes 4+4+6+4+4+3+4 = 29 bytes, so one such record
        /// makes a 33-byte buffer.
        /// </summary>
        public List<AbilityCastAISource> LoadSource_AbilityCastAISource(byte[] buf)
        {
        	// `Reset` gives a clean starting state, and then the caller's array becomes the read
        	// source with the cursor at its first byte.
        	this.Reset();
            this.buff = buf;
            this.pos = 0;
            List<AbilityCastAISource> datasource = new List<AbilityCastAISource>();
            // Sets how many records follow. A count of 0 returns an empty list.
            int lenSource = this.rint();
            for(int i = 0;i < lenSource;i ++){
                AbilityCastAISource source = null;
                source = new AbilityCastAISource();
                source.SourceVersion = this.rint();
                source.AbilityCastAIID = this.rint();
                source.Name = this.rstring();
                // The enum is stored as its underlying int value and cast back here.
                source.Type = (AbilityCastAIEnum)this.rint();
                // The list is always created, even when the stored count is 0, so loaded records
                // never hold a null `Value`.
                source.Value = new List<string>();
                int Value_Count = this.rint();
                for(int j = 0;j < Value_Count;j ++){
                    source.Value.Add(this.rstring());
                }
                datasource.Add(source);
            }
            return datasource;
        }

        /// <summary>
        /// Writes the records into a scratch buffer in the same field order the matching Load
        /// method reads. It returns only the bytes actually used.
        /// </summary>
        public byte[] SaveSource_AbilityCastAISource(List<AbilityCastAISource> sourcelist)
        {
        	this.Reset();
            // Scratch space of 12 * 1024 * 1024 = 12,582,912 bytes; the whole encoded list has to
            // fit in it.
            this.buff = new byte[12 * 1024 * 1024];
            int lenSource = sourcelist.Count;
            // The record count comes first, as the 4 bytes that `rint` reads at the start of
            // loading.
            this.write(lenSource);
            for(int i = 0;i < lenSource;i ++){
                AbilityCastAISource source = sourcelist[i];
                this.write(source.SourceVersion);
                this.write(source.AbilityCastAIID);
                this.write(source.Name);
                this.write((int)source.Type);
                // A null list is written as count 0, the same as an empty one. Loading then gives
                // back an empty list, not null.
                if(source.Value == null){
                    this.write(0);
                }
                else
                {
                    int Value_Count = source.Value.Count;
                    this.write(source.Value.Count);
                    for(int j = 0;j < Value_Count;j ++){
                        this.write(source.Value[j]);
                        
                    }
                }
            }
            // `pos` now equals the number of bytes written, so this copies just that prefix of the
            // scratch buffer into an array of exact size.
            byte[] buffdef = new byte[this.pos];
            Buffer.BlockCopy(this.buff, 0, buffdef, 0, this.pos);
            return buffdef;
        }

        /// <summary>
        /// Parses `AbilitySource` records. This is the longest layout: scalar fields mixed with six
        /// count-prefixed lists, one of which holds a second level of lists. The read order has to
        /// match `SaveSource_AbilitySource` field for field. A field added to one method but not
        /// the other shifts every later read, because nothing in the data marks where a field
        /// starts.
        /// </summary>
        public List<AbilitySource> LoadSource_AbilitySource(byte[] buf)
        {
        	this.Reset();
            this.buff = buf;
            this.pos = 0;
            List<AbilitySource> datasource = new List<AbilitySource>();
            int lenSource = this.rint();
            for(int i = 0;i < lenSource;i ++){
                AbilitySource source = null;
                source = new AbilitySource();
                source.SourceVersion = this.rint();
                source.AbilityID = this.rint();
                source.Name = this.rstring();
                // A list of TagText pairs, each stored as two strings (Tag, then Text). A pair
                // with Tag "hp" and Text "" takes 2+2+2+0 = 6 bytes.
                source.TextList = new List<Destiny.Framework.TagText>();
                int TextList_Count = this.rint();
                for(int j = 0;j < TextList_Count;j ++){
                    Destiny.Framework.TagText TextList_Item = null;
                    TextList_Item = new Destiny.Framework.TagText();
                    TextList_Item.Tag = this.rstring();
                    TextList_Item.Text = this.rstring();
                    source.TextList.Add(TextList_Item);
                }
                source.Energy = this.rint();
                source.ModifierList = new List<int>();
                int ModifierList_Count = this.rint();
                for(int j = 0;j < ModifierList_Count;j ++){
                    source.ModifierList.Add(this.rint());
                }
                // Each effect is six ints followed by its own count-prefixed string list, so the
                // size of an effect depends on its values.
                source.EffectList = new List<BattleEffect>();
                int EffectList_Count = this.rint();
                for(int j = 0;j < EffectList_Count;j ++){
                    BattleEffect EffectList_Item = null;
                    EffectList_Item = new BattleEffect();
                    EffectList_Item.Group = this.rint();
                    EffectList_Item.Order = this.rint();
                    EffectList_Item.NextOrder = this.rint();
                    EffectList_Item.LeftOrder = this.rint();
                    EffectList_Item.RightOrder = this.rint();
                    EffectList_Item.EffectID = this.rint();
                    // The inner list is created for every effect, so each loaded effect has a
                    // non-null `EffectValues`.
                    EffectList_Item.EffectValues = new List<string>();
                    int EffectValues_Count = this.rint();
                    for(int k = 0;k < EffectValues_Count;k ++){
                        EffectList_Item.EffectValues.Add(this.rstring());
                    }
                    source.EffectList.Add(EffectList_Item);
                }
                source.RootID = this.rint();
                source.Icon = this.rstring();
                source.Type = (AbilityType)this.rint();
                source.SelectType = (SelectAIEnum)this.rint();
                source.SelectAmount = this.rint();
                source.SelectCamp = (SelectTargerCampEnum)this.rint();
                // Four-byte floats come between the ints and strings here, so their positions also
                // depend on the exact field order.
                source.SelectRange = this.rfloat();
                source.AlertRange = this.rstring();
                source.DamageRadio = this.rfloat();
                source.OperatorEffectPath = this.rstring();
                source.ModifyVarList = new List<ModifyVar>();
                int ModifyVarList_Count = this.rint();
                for(int j = 0;j < ModifyVarList_Count;j ++){
                    ModifyVar ModifyVarList_Item = null;
                    ModifyVarList_Item = new ModifyVar();
                    ModifyVarList_Item.Type = (BattleVar)this.rint();
                    ModifyVarList_Item.Value = this.rint();
                    source.ModifyVarList.Add(ModifyVarList_Item);
                }
                source.ModifyEffectValueList = new List<ModifyEffectValue>();
                int ModifyEffectValueList_Count = this.rint();
                for(int j = 0;j < ModifyEffectValueList_Count;j ++){
                    ModifyEffectValue ModifyEffectValueList_Item = null;
                    ModifyEffectValueList_Item = new ModifyEffectValue();
                    // Each modifier entry is four ints and one 1-byte bool, 17 bytes in all.
                    // Entries after the first therefore start at offsets that are not multiples of
                    // four.
                    ModifyEffectValueList_Item.EffectOrder = (Destiny.Game.BattleTriggerType)this.rint();
                    ModifyEffectValueList_Item.Index = this.rint();
                    ModifyEffectValueList_Item.ValueIndex = this.rint();
                    ModifyEffectValueList_Item.ChangeValue = this.rint();
                    ModifyEffectValueList_Item.IsPercentage = this.rbool();
                    source.ModifyEffectValueList.Add(ModifyEffectValueList_Item);
                }
                source.SelectOperator = (SelectOperatorEnum)this.rint();
                source.ReadyTime = this.rfloat();
                source.RangeShowTime = this.rfloat();
                source.LearnLevel = this.rint();
                source.ReadyEffectPath = this.rstring();
                source.ReadyEffectTime = this.rfloat();
                source.OperatorEffectTime = this.rfloat();
                source.EffectType = (AbilityEffectType)this.rint();
                source.SummonType = (SummonEnum)this.rint();
                // One byte, read back as true for any nonzero value.
                source.BattleCry = this.rbool();
                source.CastAI = this.rstring();
                source.CanLearnBasicRoleList = new List<int>();
                int CanLearnBasicRoleList_Count = this.rint();
                for(int j = 0;j < CanLearnBasicRoleList_Count;j ++){
                    source.CanLearnBasicRoleList.Add(this.rint());
                }
                // The remaining enums and bools close the record, and the next record starts right
                // after `NoStatisticAlone`.
                source.Rarity = (Rarity)this.rint();
                source.LearnType = (AbilityLearnType)this.rint();
                source.NoEffect = this.rbool();
                source.NoStatisticAlone = this.rbool();
                datasource.Add(source);
            }
            return datasource;
        }

        /// <summary>
        /// Writes `AbilitySource` records in the order `LoadSource_AbilitySource` reads. Each
        /// nullable list becomes a 4-byte zero count, and each enum becomes its int value.
        /// </summary>
        public byte[] SaveSource_AbilitySource(List<AbilitySource> sourcelist)
        {
        	this.Reset();
            this.buff = new byte[12 * 1024 * 1024];
            int lenSource = sourcelist.Count;
            this.write(lenSource);
            for(int i = 0;i < lenSource;i ++){
                AbilitySource source = sourcelist[i];
                this.write(source.SourceVersion);
                this.write(source.AbilityID);
                this.write(source.Name);

                // A null `TextList` becomes count 0, and a list that is present writes each pair
                // as Tag then Text.
                if(source.TextList == null){
                    this.write(0);
                }
                else
                {
                    int TextList_Count = source.TextList.Count;
                    this.write(source.TextList.Count);
                    for(int j = 0;j < TextList_Count;j ++){
                        Destiny.Framework.TagText TextList_Item = source.TextList[j];
                        this.write(TextList_Item.Tag);
                        this.write(TextList_Item.Text);
                        
                    }
                }               
                this.write(source.Energy);
                if(source.ModifierList == null){
                    this.write(0);
                }
                else
                {
                    int ModifierList_Count = source.ModifierList.Count;
                    this.write(source.ModifierList.Count);
                    for(int j = 0;j < ModifierList_Count;j ++){
                        this.write(source.ModifierList[j]);
                        
                    }
                }
                if(source.EffectList == null){
                    this.write(0);
                }
                else
                {
                    int EffectList_Count = source.EffectList.Count;
                    this.write(source.EffectList.Count);
                    for(int j = 0;j < EffectList_Count;j ++){
                        BattleEffect EffectList_Item = source.EffectList[j];
                        this.write(EffectList_Item.Group);
                        this.write(EffectList_Item.Order);
                        this.write(EffectList_Item.NextOrder);
                        this.write(EffectList_Item.LeftOrder);
                        this.write(EffectList_Item.RightOrder);
                        this.write(EffectList_Item.EffectID);
                        // The inner `EffectValues` list gets the same null-to-zero handling, per
                        // effect, so one effect with null values still takes exactly 28 bytes: six
                        // ints plus the zero count.
                        if(EffectList_Item.EffectValues == null){
                            this.write(0);
                        }
                        else
                        {
                            int EffectValues_Count = EffectList_Item.EffectValues.Count;
                            this.write(EffectList_Item.EffectValues.Count);
                            for(int k = 0;k < EffectValues_Count;k ++){
                                this.write(EffectList_Item.EffectValues[k]);
                                
                            }
                        }                       
                    }
                }              
                this.write(source.RootID);
                this.write(source.Icon);
                this.write((int)source.Type);
                this.write((int)source.SelectType);
                this.write(source.SelectAmount);
                this.write((int)source.SelectCamp);
                // `SelectRange` is a float, so it resolves to the float overload and takes four
                // bytes, matching `rfloat`.
                this.write(source.SelectRange);
                this.write(source.AlertRange);
                this.write(source.DamageRadio);
                this.write(source.OperatorEffectPath);
                if(source.ModifyVarList == null){
                    this.write(0);
                }
                else
                {
                    int ModifyVarList_Count = source.ModifyVarList.Count;
                    this.write(source.ModifyVarList.Count);
                    for(int j = 0;j < ModifyVarList_Count;j ++){
                        ModifyVar ModifyVarList_Item = source.ModifyVarList[j];
                        this.write((int)ModifyVarList_Item.Type);
                        this.write(ModifyVarList_Item.Value);
                        
                    }
                }                
                if(source.ModifyEffectValueList == null){
                    this.write(0);
                }
                else
                {
                    int ModifyEffectValueList_Count = source.ModifyEffectValueList.Count;
                    this.write(source.ModifyEffectValueList.Count);
                    for(int j = 0;j < ModifyEffectValueList_Count;j ++){
                        ModifyEffectValue ModifyEffectValueList_Item = source.ModifyEffectValueList[j];
                        this.write((int)ModifyEffectValueList_Item.EffectOrder);
                        this.write(ModifyEffectValueList_Item.Index);
                        this.write(ModifyEffectValueList_Item.ValueIndex);
                        this.write(ModifyEffectValueList_Item.ChangeValue);
                        // A bool here resolves to `write(bool)`, one byte, matching `rbool` in the
                        // loader.
                        this.write(ModifyEffectValueList_Item.IsPercentage);
                        
                    }
                }                
                this.write((int)source.SelectOperator);
                this.write(source.ReadyTime);
                this.write(source.RangeShowTime);
                this.write(source.LearnLevel);
                this.write(source.ReadyEffectPath);
                this.write(source.ReadyEffectTime);
                this.write(source.OperatorEffectTime);
                this.write((int)source.EffectType);
                this.write((int)source.SummonType);
                // One byte for `BattleCry`, then `CastAI` as a length-prefixed string.
                this.write(source.BattleCry);
                this.write(source.CastAI);
                if(source.CanLearnBasicRoleList == null){
                    this.write(0);
                }
                else
                {
                    int CanLearnBasicRoleList_Count = source.CanLearnBasicRoleList.Count;
                    this.write(source.CanLearnBasicRoleList.Count);
                    for(int j = 0;j < CanLearnBasicRoleList_Count;j ++){
                        this.write(source.CanLearnBasicRoleList[j]);
                        
                    }
                }
                this.write((int)source.Rarity);
                this.write((int)source.LearnType);
                this.write(source.NoEffect);
                this.write(source.NoStatisticAlone);
            }
            // As in every Save method, the result is trimmed to `pos` bytes.
            byte[] buffdef = new byte[this.pos];
            Buffer.BlockCopy(this.buff, 0, buffdef, 0, this.pos);
            return buffdef;
        }

        /// <summary>
        /// Parses `AcademySource` records: ID, name and order, then two count-prefixed lists, then
        /// a final int. A `GameValue` item is 8 bytes (type enum and value), and a `MaterialItem`
        /// item is 12 bytes (item ID, number and value-type enum).
        /// </summary>
        public List<AcademySource> LoadSource_AcademySource(byte[] buf)
        {
        	this.Reset();
            this.buff = buf;
            this.pos = 0;
            List<AcademySource> datasource = new List<AcademySource>();
            int lenSource = this.rint();
            for(int i = 0;i < lenSource;i ++){
                AcademySource source = null;
                source = new AcademySource();
                source.SourceVersion = this.rint();
                source.AcademyQueneID = this.rint();
                source.Name = this.rstring();
                source.Order = this.rint();
                // Created before reading, so a count of 0 still leaves an empty list.
                source.RequireValueList = new List<GameValue>();
                int RequireValueList_Count = this.rint();
                for(int j = 0;j < RequireValueList_Count;j ++){
                    GameValue RequireValueList_Item = null;
                    RequireValueList_Item = new GameValue();
                    RequireValueList_Item.Type = (GameValueType)this.rint();
                    RequireValueList_Item.Value = this.rint();
                    source.RequireValueList.Add(RequireValueList_Item);
                }
                source.RequireItemList = new List<MaterialItem>();
                int RequireItemList_Count = this.rint();
                for(int j = 0;j < RequireItemList_Count;j ++){
                    MaterialItem RequireItemList_Item = null;
                    RequireItemList_Item = new MaterialItem();
                    RequireItemList_Item.ItemID = this.rint();
                    RequireItemList_Item.Number = this.rint();
                    RequireItemList_Item.ValueType = (GameValueType)this.rint();
                    source.RequireItemList.Add(RequireItemList_Item);
                }
                // Read after both lists, so its position depends on the two counts above.
                source.RequireGamerLevel = this.rint();
                datasource.Add(source);
            }
            return datasource;
        }

        /// <summary>
        /// Writes `AcademySource` records in the order `LoadSource_AcademySource` reads, with null
        /// lists written as count 0.
        /// </summary>
        public byte[] SaveSource_AcademySource(List<AcademySource> sourcelist)
        {
        	this.Reset();
            this.buff = new byte[12 * 1024 * 1024];
            int lenSource = sourcelist.Count;
            this.write(lenSource);
            for(int i = 0;i < lenSource;i ++){
                AcademySource source = sourcelist[i];
                this.write(source.SourceVersion);
                this.write(source.AcademyQueneID);
                this.write(source.Name);
                this.write(source.Order);
                if(source.RequireValueList == null){
                    this.write(0);
                }
                else
                {
                    int RequireValueList_Count = source.RequireValueList.Count;
                    this.write(source.RequireValueList.Count);
                    for(int j = 0;j < RequireValueList_Count;j ++){
                        GameValue RequireValueList_Item = source.RequireValueList[j];
                        this.write((int)RequireValueList_Item.Type);
                        this.write(RequireValueList_Item.Value);                        
                    }
                }
                if(source.RequireItemList == null){
                    this.write(0);
                }
                else
                {
                    int RequireItemList_Count = source.RequireItemList.Count;
                    this.write(source.RequireItemList.Count);
                    for(int j = 0;j < RequireItemList_Count;j ++){
                        MaterialItem RequireItemList_Item = source.RequireItemList[j];
                        this.write(RequireItemList_Item.ItemID);
                        this.write(RequireItemList_Item.Number);
                        this.write((int)RequireItemList_Item.ValueType);                       
                    }
                }               
                this.write(source.RequireGamerLevel);
            }
            byte[] buffdef = new byte[this.pos];
            Buffer.BlockCopy(this.buff, 0, buffdef, 0, this.pos);
            return buffdef;
        }

        /// <summary>
        /// Parses `ActivitySource` records: version, ID and name, then a TagText list, each pair as
        /// Tag then Text.
        /// </summary>
        public List<ActivitySource> LoadSource_ActivitySource(byte[] buf)
        {
        	this.Reset();
            this.buff = buf;
            this.pos = 0;
            List<ActivitySource> datasource = new List<ActivitySource>();
            int lenSource = this.rint();
            for(int i = 0;i < lenSource;i ++){
                ActivitySource source = null;
                source = new ActivitySource();
                source.SourceVersion = this.rint();
                source.AbilityID = this.rint();
                source.Name = this.rstring();
                source.TextList = new List<Destiny.Framework.TagText>();
                int TextList_Count = this.rint();
                for(int j = 0;j < TextList_Count;j ++){
                    Destiny.Framework.TagText TextList_Item = null;
                    TextList_Item = new Destiny.Framework.TagText();
                    TextList_Item.Tag = this.rstring();
                    TextList_Item.Text = this.rstring();
                    source.TextList.Add(TextList_Item);
                }
                datasource.Add(source);
            }
            return datasource;
        }

        /// <summary>
        /// Writes `ActivitySource` records in the order its loader reads, with a null `TextList`
        /// written as count 0.
        /// </summary>
        public byte[] SaveSource_ActivitySource(List<ActivitySource> sourcelist)
        {
        	this.Reset();
            this.buff = new byte[12 * 1024 * 1024];
            int lenSource = sourcelist.Count;
            this.write(lenSource);
            for(int i = 0;i < lenSource;i ++){
                ActivitySource source = sourcelist[i];
                this.write(source.SourceVersion);
                this.write(source.AbilityID);
                this.write(source.Name);
                if(source.TextList == null){
                    this.write(0);
                }
                else
                {
                    int TextList_Count = source.TextList.Count;
                    this.write(source.TextList.Count);
                    for(int j = 0;j < TextList_Count;j ++){
                        Destiny.Framework.TagText TextList_Item = source.TextList[j];
                        this.write(TextList_Item.Tag);
                        this.write(TextList_Item.Text);                        
                    }
                }
            }
            byte[] buffdef = new byte[this.pos];
            Buffer.BlockCopy(this.buff, 0, buffdef, 0, this.pos);
            return buffdef;
        }

        /// <summary>
        /// Parses `AdventureGuideSource` records: a list of quest configs, then a list of reward
        /// items, then an order value.
        /// </summary>
        public List<AdventureGuideSource> LoadSource_AdventureGuideSource(byte[] buf)
        {
        	this.Reset();
            this.buff = buf;
            this.pos = 0;
            List<AdventureGuideSource> datasource = new List<AdventureGuideSource>();
            int lenSource = this.rint();
            for(int i = 0;i < lenSource;i ++){
                AdventureGuideSource source = null;
                source = new AdventureGuideSource();
                source.SourceVersion = this.rint();
                source.AdventureGuideID = this.rint();
                source.Name = this.rstring();
                // Each config is an int, a string and an int, so its size varies with the length
                // of `Icon`.
                source.ConfigList = new List<AdventureGuideQuestConfig>();
                int ConfigList_Count = this.rint();
                for(int j = 0;j < ConfigList_Count;j ++){
                    AdventureGuideQuestConfig ConfigList_Item = null;
                    ConfigList_Item = new AdventureGuideQuestConfig();
                    ConfigList_Item.QuestID = this.rint();
                    ConfigList_Item.Icon = this.rstring();
                    ConfigList_Item.CompleteLevel = this.rint();
                    source.ConfigList.Add(ConfigList_Item);
                }
                // Reward items use the same 12-byte `MaterialItem` layout as the Academy
                // requirement items.
                source.RewardList = new List<MaterialItem>();
                int RewardList_Count = this.rint();
                for(int j = 0;j < RewardList_Count;j ++){
                    MaterialItem RewardList_Item = null;
                    RewardList_Item = new MaterialItem();
                    RewardList_Item.ItemID = this.rint();
                    RewardList_Item.Number = this.rint();
                    RewardList_Item.ValueType = (GameValueType)this.rint();
                    source.RewardList.Add(RewardList_Item);
                }
                source.Order = this.rint();
                datasource.Add(source);
            }
            return datasource;
        }

        /// <summary>
        /// Writes `AdventureGuideSource` records in the order its loader reads, with null lists
        /// written as count 0.
        /// </summary>
        public byte[] SaveSource_AdventureGuideSource(List<AdventureGuideSource> sourcelist)
        {
        	this.Reset();
            this.buff = new byte[12 * 1024 * 1024];
            int lenSource = sourcelist.Count;
            this.write(lenSource);
            for(int i = 0;i < lenSource;i ++){
                AdventureGuideSource source = sourcelist[i];
                this.write(source.SourceVersion);
                this.write(source.AdventureGuideID);
                this.write(source.Name);
                if(source.ConfigList == null){
                    this.write(0);
                }
                else
                {
                    int ConfigList_Count = source.ConfigList.Count;
                    this.write(source.ConfigList.Count);
                    for(int j = 0;j < ConfigList_Count;j ++){
                        AdventureGuideQuestConfig ConfigList_Item = source.ConfigList[j];
                        this.write(ConfigList_Item.QuestID);
                        this.write(ConfigList_Item.Icon);
                        this.write(ConfigList_Item.CompleteLevel);
                    }
                }
                if(source.RewardList == null){
                    this.write(0);
                }
                else
                {
                    int RewardList_Count = source.RewardList.Count;
                    this.write(source.RewardList.Count);
                    for(int j = 0;j < RewardList_Count;j ++){
                        MaterialItem RewardList_Item = source.RewardList[j];
                        this.write(RewardList_Item.ItemID);
                        this.write(RewardList_Item.Number);
                        this.write((int)RewardList_Item.ValueType);                       
                    }
                }               
                this.write(source.Order);
            }
            byte[] buffdef = new byte[this.pos];
            Buffer.BlockCopy(this.buff, 0, buffdef, 0, this.pos);
            return buffdef;
        }

        /// <summary>
        /// Parses `AdventurePositionSource` records: ID, name and order, a list of 8-byte
        /// `GameValue` requirements, then two ints for level and campaign.
        /// </summary>
        public List<AdventurePositionSource> LoadSource_AdventurePositionSource(byte[] buf)
        {
        	this.Reset();
            this.buff = buf;
            this.pos = 0;
            List<AdventurePositionSource> datasource = new List<AdventurePositionSource>();
            int lenSource = this.rint();
            for(int i = 0;i < lenSource;i ++){
                AdventurePositionSource source = null;
                source = new AdventurePositionSource();
                source.SourceVersion = this.rint();
                source.AdventurePositionID = this.rint();
                source.Name = this.rstring();
                source.Order = this.rint();
                source.RequireValueList = new List<GameValue>();
                int RequireValueList_Count = this.rint();
                for(int j = 0;j < RequireValueList_Count;j ++){
                    GameValue RequireValueList_Item = null;
                    RequireValueList_Item = new GameValue();
                    RequireValueList_Item.Type = (GameValueType)this.rint();
                    RequireValueList_Item.Value = this.rint();
                    source.RequireValueList.Add(RequireValueList_Item);
                }
                source.RequireLevel = this.rint();
                source.RequireCampaignID = this.rint();
                datasource.Add(source);
            }
            return datasource;
        }

        /// <summary>
        /// Writes `AdventurePositionSource` records in the order its loader reads, with a null
        /// `RequireValueList` written as count 0.
        /// </summary>
        public byte[] SaveSource_AdventurePositionSource(List<AdventurePositionSource> sourcelist)
        {
        	this.Reset();
            this.buff = new byte[12 * 1024 * 1024];
            int lenSource = sourcelist.Count;
            this.write(lenSource);
            for(int i = 0;i < lenSource;i ++){
                AdventurePositionSource source = sourcelist[i];
                this.write(source.SourceVersion);
                this.write(source.AdventurePositionID);
                this.write(source.Name);
                this.write(source.Order);
                if(source.RequireValueList == null){
                    this.write(0);
                }
                else
                {
                    int RequireValueList_Count = source.RequireValueList.Count;
                    this.write(source.RequireValueList.Count);
                    for(int j = 0;j < RequireValueList_Count;j ++){
                        GameValue RequireValueList_Item = source.RequireValueList[j];
                        this.write((int)RequireValueList_Item.Type);
                        this.write(RequireValueList_Item.Value);                        
                    }
                }               
                this.write(source.RequireLevel);
                this.write(source.RequireCampaignID);
            }
            byte[] buffdef = new byte[this.pos];
            Buffer.BlockCopy(this.buff, 0, buffdef, 0, this.pos);
            return buffdef;
        }

        /// <summary>
        /// Parses `AdventureQuestGroupSource` records: a TagText list and a list of 8-byte quest
        /// entries (quest ID, chance), then a minimum and a maximum level.
        /// </summary>
        public List<AdventureQuestGroupSource> LoadSource_AdventureQuestGroupSource(byte[] buf)
        {
        	this.Reset();
            this.buff = buf;
            this.pos = 0;
            List<AdventureQuestGroupSource> datasource = new List<AdventureQuestGroupSource>();
            int lenSource = this.rint();
            for(int i = 0;i < lenSource;i ++){
                AdventureQuestGroupSource source = null;
                source = new AdventureQuestGroupSource();
                source.SourceVersion = this.rint();
                source.AdventureID = this.rint();
                source.Name = this.rstring();
                source.TextList = new List<Destiny.Framework.TagText>();
                int TextList_Count = this.rint();
                for(int j = 0;j < TextList_Count;j ++){
                    Destiny.Framework.TagText TextList_Item = null;
                    TextList_Item = new Destiny.Framework.TagText();
                    TextList_Item.Tag = this.rstring();
                    TextList_Item.Text = this.rstring();
                    source.TextList.Add(TextList_Item);
                }
                source.QuestList = new List<AdventureQuestConfig>();
                int QuestList_Count = this.rint();
                for(int j = 0;j < QuestList_Count;j ++){
                    AdventureQuestConfig QuestList_Item = null;
                    QuestList_Item = new AdventureQuestConfig();
                    QuestList_Item.QuestID = this.rint();
                    QuestList_Item.Chance = this.rint();
                    source.QuestList.Add(QuestList_Item);
                }
                source.MinLevel = this.rint();
                source.MaxLevel = this.rint();
                datasource.Add(source);
            }
            return datasource;
        }

        /// <summary>
        /// Writes `AdventureQuestGroupSource` records in the order its loader reads, with null
        /// lists written as count 0.
        /// </summary>
        public byte[] SaveSource_AdventureQuestGroupSource(List<AdventureQuestGroupSource> sourcelist)
        {
        	this.Reset();
            this.buff = new byte[12 * 1024 * 1024];
            int lenSource = sourcelist.Count;
            this.write(lenSource);
            for(int i = 0;i < lenSource;i ++){
                AdventureQuestGroupSource source = sourcelist[i];
                this.write(source.SourceVersion);
                this.write(source.AdventureID);
                this.write(source.Name);
                if(source.TextList == null){
                    this.write(0);
                }
                else
                {
                    int TextList_Count = source.TextList.Count;
                    this.write(source.TextList.Count);
                    for(int j = 0;j < TextList_Count;j ++){
                        Destiny.Framework.TagText TextList_Item = source.TextList[j];
                        this.write(TextList_Item.Tag);
                        this.write(TextList_Item.Text);                
                    }
                }
                if(source.QuestList == null){
                    this.write(0);
                }
                else
                {
                    int QuestList_Count = source.QuestList.Count;
                    this.write(source.QuestList.Count);
                    for(int j = 0;j < QuestList_Count;j ++){
                        AdventureQuestConfig QuestList_Item = source.QuestList[j];
                        this.write(QuestList_Item.QuestID);
                        this.write(QuestList_Item.Chance);
                    }
                }
                this.write(source.MinLevel);
                this.write(source.MaxLevel);
            }
            byte[] buffdef = new byte[this.pos];
            Buffer.BlockCopy(this.buff, 0, buffdef, 0, this.pos);
            return buffdef;
        }

        /// <summary>
        /// Parses `AdventureQuestSource` records. Besides two lists, each record holds three
        /// fixed-size requirement groups stored inline, with 5, 3 and 4 ints, followed by seven int
        /// fields.
        /// </summary>
        public List<AdventureQuestSource> LoadSource_AdventureQuestSource(byte[] buf)
        {
        	this.Reset();
            this.buff = buf;
            this.pos = 0;
            List<AdventureQuestSource> datasource = new List<AdventureQuestSource>();
            int lenSource = this.rint();
            for(int i = 0;i < lenSource;i ++){
                AdventureQuestSource source = null;
                source = new AdventureQuestSource();
                source.SourceVersion = this.rint();
                source.AdventureQuestID = this.rint();
                source.Name = this.rstring();
                source.TextList = new List<Destiny.Framework.TagText>();
                int TextList_Count = this.rint();
                for(int j = 0;j < TextList_Count;j ++){
                    Destiny.Framework.TagText TextList_Item = null;
                    TextList_Item = new Destiny.Framework.TagText();
                    TextList_Item.Tag = this.rstring();
                    TextList_Item.Text = this.rstring();
                    source.TextList.Add(TextList_Item);
                }
                source.Type = (QuestType)this.rint();
                source.ItemDropSourceID = this.rint();
                source.RewardValueList = new List<GameValue>();
                int RewardValueList_Count = this.rint();
                for(int j = 0;j < RewardValueList_Count;j ++){
                    GameValue RewardValueList_Item = null;
                    RewardValueList_Item = new GameValue();
                    RewardValueList_Item.Type = (GameValueType)this.rint();
                    RewardValueList_Item.Value = this.rint();
                    source.RewardValueList.Add(RewardValueList_Item);
                }
                // The requirement groups have no count or null marker in the data. They always
                // take 20, 12 and 16 bytes, and a new object is always created for each.
                AdventureQuestRequirement Requirement = new AdventureQuestRequirement();
                Requirement.RequireHeroLevel = this.rint();
                Requirement.RequireBasicRoleID = this.rint();
                Requirement.RequireCampaignID = this.rint();
                Requirement.RequireVipLevel = this.rint();
                Requirement.RequireHeroID = this.rint();
                source.Requirement = Requirement;
                AdventureQuestCompleteRequirement CompleteRequirement = new AdventureQuestCompleteRequirement();
                CompleteRequirement.RequireHeroLevel = this.rint();
                CompleteRequirement.RequireHeroBasicRoleID = this.rint();
                CompleteRequirement.RequireHeroNumber = this.rint();
                source.CompleteRequirement = CompleteRequirement;
                AdventureQuestExtraRequirement ExtraRequirement = new AdventureQuestExtraRequirement();
                ExtraRequirement.RequireHeroLevel = this.rint();
                ExtraRequirement.RequireHeroMobType = this.rint();
                ExtraRequirement.RequireHeroBasicRole = this.rint();
                ExtraRequirement.RequireHeroNumber = this.rint();
                source.ExtraRequirement = ExtraRequirement;
                source.ExtraDropID = this.rint();
                source.CompleteTime = this.rint();
                source.FirstCoolDown = this.rint();
                source.CoolDown = this.rint();
                source.QuestLevel = this.rint();
                source.QuestDifficulty = this.rint();
                source.DailyTimes = this.rint();
                datasource.Add(source);
            }
            return datasource;
        }

        /// <summary>
        /// Writes `AdventureQuestSource` records in the order its loader reads. Lists get the usual
        /// null-to-zero handling, but the three requirement groups are written field by field.
        /// </summary>
        public byte[] SaveSource_AdventureQuestSource(List<AdventureQuestSource> sourcelist)
        {
        	this.Reset();
            this.buff = new byte[12 * 1024 * 1024];
            int lenSource = sourcelist.Count;
            this.write(lenSource);
            for(int i = 0;i < lenSource;i ++){
                AdventureQuestSource source = sourcelist[i];
                this.write(source.SourceVersion);
                this.write(source.AdventureQuestID);
                this.write(source.Name);
                if(source.TextList == null){
                    this.write(0);
                }
                else
                {
                    int TextList_Count = source.TextList.Count;
                    this.write(source.TextList.Count);
                    for(int j = 0;j < TextList_Count;j ++){
                        Destiny.Framework.TagText TextList_Item = source.TextList[j];
                        this.write(TextList_Item.Tag);
                        this.write(TextList_Item.Text);                        
                    }
                }                
                this.write((int)source.Type);
                this.write(source.ItemDropSourceID);
                if(source.RewardValueList == null){
                    this.write(0);
                }
                else
                {
                    int RewardValueList_Count = source.RewardValueList.Count;
                    this.write(source.RewardValueList.Count);
                    for(int j = 0;j < RewardValueList_Count;j ++){
                        GameValue RewardValueList_Item = source.RewardValueList[j];
                        this.write((int)RewardValueList_Item.Type);
                        this.write(RewardValueList_Item.Value);                        
                    }
                }               
                // These lines read through `Requirement`, `CompleteRequirement` and
                // `ExtraRequirement` directly, so all three must be set on every record passed in.
                // Records produced by the loader always have them.
                this.write(source.Requirement.RequireHeroLevel);
                this.write(source.Requirement.RequireBasicRoleID);
                this.write(source.Requirement.RequireCampaignID);
                this.write(source.Requirement.RequireVipLevel);
                this.write(source.Requirement.RequireHeroID);
                this.write(source.CompleteRequirement.RequireHeroLevel);
                this.write(source.CompleteRequirement.RequireHeroBasicRoleID);
                this.write(source.CompleteRequirement.RequireHeroNumber);
                this.write(source.ExtraRequirement.RequireHeroLevel);
                this.write(source.ExtraRequirement.RequireHeroMobType);
                this.write(source.ExtraRequirement.RequireHeroBasicRole);
                this.write(source.ExtraRequirement.RequireHeroNumber);
                this.write(source.ExtraDropID);
                this.write(source.CompleteTime);
                this.write(source.FirstCoolDown);
                this.write(source.CoolDown);
                this.write(source.QuestLevel);
                this.write(source.QuestDifficulty);
                this.write(source.DailyTimes);
            }
            byte[] buffdef = new byte[this.pos];
            Buffer.BlockCopy(this.buff, 0, buffdef, 0, this.pos);
            return buffdef;
        }

        /// <summary>
        /// Parses `AirshipSource` records: version, ID and name, a TagText list, then two strings
        /// and an order int.
        /// </summary>
        public List<AirshipSource> LoadSource_AirshipSource(byte[] buf)
        {
        	this.Reset();
            this.buff = buf;
            this.pos = 0;
            List<AirshipSource> datasource = new List<AirshipSource>();
            int lenSource = this.rint();
            for(int i = 0;i < lenSource;i ++){
                AirshipSource source = null;
                source = new AirshipSource();
                source.SourceVersion = this.rint();
                source.AirshipID = this.rint();
                source.Name = this.rstring();
                source.TextList = new List<Destiny.Framework.TagText>();
                int TextList_Count = this.rint();
                for(int j = 0;j < TextList_Count;j ++){
                    Destiny.Framework.TagText TextList_Item = null;
                    TextList_Item = new Destiny.Framework.TagText();
                    TextList_Item.Tag = this.rstring();
                    TextList_Item.Text = this.rstring();
                    source.TextList.Add(TextList_Item);
                }
                // `Icon` and `Model` are length-prefixed strings read one after the other, so
                // where `Order` starts depends on both lengths.
                source.Icon = this.rstring();
                source.Model = this.rstring();
                source.Order = this.rint();
                datasource.Add(source);
            }
            return datasource;
        }
    }
}
