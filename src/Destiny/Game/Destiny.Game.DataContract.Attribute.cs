/*
 * Attribute value carried by protobuf, Unity serialization, a caret-delimited string and an
 * anonymous JSON object. Value and PercentageValue can be held in memory through
 * CheatPreventManager: while the encrypt flag is on, the backing fields hold encrypted numbers,
 * and the accessors encrypt on write and decrypt on read. As a result, callers and the protobuf,
 * string and JSON forms see plain numbers. ChangeEncrypt switches modes by converting both backing
 * fields in place.
 */
namespace Destiny.Game
{
    using System;
    using System.Text;
    using ProtoBuf;

    [Serializable]
    [ProtoContract]
    public class AttributeValue : Destiny.Framework.IJSON, Destiny.Framework.ISourceEntity
    {
        public AttributeValue()
        {
        }

        public AttributeValue(AttributeType attributeType, double value, double percentageValue = 0, int flag = 0)
        {
            this.Type = attributeType;
            this.Value = value;
            this.PercentageValue = percentageValue;
            this.Flag = flag;
        }

        [ProtoMember(1)]
        public AttributeType Type { get; set; }

        /// <summary>
        /// Unity serializes this field as stored, so while encryption is on it holds and saves the
        /// encrypted number, not the plain one.
        /// </summary>
        [UnityEngine.SerializeField]
        double _value;

        [ProtoMember(2)]
        public double Value
        {
            get
            {
                if (_IsEncrypt)
                    return CheatPreventManager.Decrypt(_value);
                return _value;

            }

            set
            {
                if (_IsEncrypt)
                {
                    _value = CheatPreventManager.Encrypt(value);
                }
                else
                    _value = value;

            }


        }
        [UnityEngine.SerializeField]
        double _percentageValue; 
        [ProtoMember(3)]
        public double PercentageValue
        {
            get
            {
                if (_IsEncrypt)
                    return CheatPreventManager.Decrypt(_percentageValue);
                return _percentageValue;

            }

            set
            {
                if (_IsEncrypt)
                {
                    _percentageValue = CheatPreventManager.Encrypt(value);
                }
                else
                    _percentageValue = value;

            }
        }

        [ProtoMember(4)]
        public int Flag { get; set; }

        /// <summary>
        /// Starts false, so a new instance stores plain numbers until ChangeEncrypt(true) is
        /// called.
        /// </summary>
        bool _IsEncrypt = false;

        /// <summary>
        /// Writes type (as int), value, percentage and flag joined by '^'; type 3, value 10.5,
        /// percentage 0 and flag 0 give "3^10.5^0^0".
        /// </summary>
        public virtual string Serialize()
        {
            StringBuilder stringBuilder = new StringBuilder();

            stringBuilder.Append((int)this.Type).Append("^");
            stringBuilder.Append(this.Value).Append("^");
            stringBuilder.Append(this.PercentageValue).Append("^");
            stringBuilder.Append(this.Flag);
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Reads positions 0 to 3 in the order Serialize writes them; the values pass through the
        /// setters, so they are encrypted if encryption is already on.
        /// </summary>
        public virtual void Deserialize(string data)
        {
            string[] parameters = Destiny.Framework.StringHelper.SplitTrim(data, "^");
            this.Type = (AttributeType)Destiny.Framework.LinqHelper.GetInt(parameters, 0, 0);
            this.Value = Destiny.Framework.LinqHelper.GetDouble(parameters, 1, 0);
            this.PercentageValue = Destiny.Framework.LinqHelper.GetDouble(parameters, 2, 0);
            this.Flag = Destiny.Framework.LinqHelper.GetInt(parameters, 3, 0);
        }
        public object ToJSON()
        {
            return new { t = (int)this.Type, v = this.Value, p = this.PercentageValue, f = this.Flag };
        }

        /// <summary>
        /// Converts only on a real mode change; a call with the current mode leaves the fields as
        /// they are, so values are never encrypted or decrypted twice.
        /// </summary>
        public void ChangeEncrypt(bool isEncrypt)
        {
            {
                if (isEncrypt && !_IsEncrypt)
                {
                    this._value = CheatPreventManager.Encrypt(this._value);
                    this._percentageValue = CheatPreventManager.Encrypt(this._percentageValue);
                }
                else if (!isEncrypt && _IsEncrypt)
                {
                    this._value = CheatPreventManager.Decrypt(this._value);
                    this._percentageValue = CheatPreventManager.Decrypt(this._percentageValue);
                }
                this._IsEncrypt = isEncrypt;
            }

        }
    }
}
