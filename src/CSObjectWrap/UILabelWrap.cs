/*
 * Exposes UILabel to Lua scripts through xLua. __Register fills the instance tables with methods,
 * property getters and setters, then builds the class table with a constructor. Each callback
 * receives the Lua state, finds the ObjectTranslator for it, reads the label from stack position 1
 * and any arguments from position 2 onward, calls the matching UILabel member or ClientHelper
 * helper, and pushes results; its int return tells Lua how many results were pushed. Overloaded
 * members are chosen by argument count and Lua type checks, tried in a fixed order. A C# exception
 * becomes a Lua error carrying the exception text.
 */
using System;

namespace CSObjectWrap
{
    /// <summary>
    /// Holds only static callbacks and no fields, so it keeps no state between calls; everything a
    /// call needs comes from the Lua stack and the translator found for that state.
    /// </summary>
    public class UILabelWrap
    {
        /// <summary>
        /// The object part (methods, getters, setters) is opened and closed before the class part
        /// starts. Each Begin call is paired with its End call, and every RegisterFunc or
        /// RegisterObject in between adds an entry to the tables that Begin opened.
        /// </summary>
        public static void __Register(System.IntPtr L)
        {
            // Looking the translator up from the state pointer lets the same static wrapper serve
            // any Lua state that has its own ObjectTranslator in the pool.
            XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            // The counts 26, 43 and 30 equal the number of method, getter and setter registrations
            // below, and the leading 0 matches the absence of metamethod entries; keep these
            // numbers in step when a registration is added or removed.
            XLua.Utils.BeginObjectRegister(typeof(UILabel), L, translator_of_L, 0, 26, 43, 30,-1);
            
			// Method entries: a Lua call such as label:GetSides(t) finds the name here and runs
			// the matching _m_ callback, with the label at stack position 1 and t at position 2.
			XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "FixUnsupportChar", _m_FixUnsupportChar);
			XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "GetSides", _m_GetSides);
			XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "ProcessAndRequest", _m_ProcessAndRequest);
			XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "MarkAsChanged", _m_MarkAsChanged);
			XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "ProcessText", _m_ProcessText);
			XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "MakePixelPerfect", _m_MakePixelPerfect);
			XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "AssumeNaturalSize", _m_AssumeNaturalSize);
			XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "GetCharacterIndexAtPosition", _m_GetCharacterIndexAtPosition);
			XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "GetWordAtPosition", _m_GetWordAtPosition);
			XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "GetWordAtCharacterIndex", _m_GetWordAtCharacterIndex);
			XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "GetUrlAtPosition", _m_GetUrlAtPosition);
			XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "GetUrlAtCharacterIndex", _m_GetUrlAtCharacterIndex);
			XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "GetCharacterIndex", _m_GetCharacterIndex);
			XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "PrintOverlay", _m_PrintOverlay);
			XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "OnFill", _m_OnFill);
			XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "ApplyOffset", _m_ApplyOffset);
			XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "ApplyShadow", _m_ApplyShadow);
			XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "CalculateOffsetToFit", _m_CalculateOffsetToFit);
			XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "SetCurrentProgress", _m_SetCurrentProgress);
			XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "SetCurrentPercent", _m_SetCurrentPercent);
			XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "SetCurrentSelection", _m_SetCurrentSelection);
			XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "Wrap", _m_Wrap);
			XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "UpdateNGUIText", _m_UpdateNGUIText);
			XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "SetData", _m_SetData);
			XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "SendRequest", _m_SendRequest);
			XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "SendPassportRequest", _m_SendPassportRequest);
            
			// Getter entries: reading label.fontSize from Lua runs the matching _g_get_ callback,
			// which pushes one value. finalFontSize, both isAnchored flags, defaultFontSize, both
			// effectiveSpacing values, localCorners, worldCorners, drawingDimensions,
			// processedText, printedSize, localSize and printedText are registered only here and
			// have no setter entry below.
			XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "finalFontSize", _g_get_finalFontSize);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "isAnchoredHorizontally", _g_get_isAnchoredHorizontally);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "isAnchoredVertically", _g_get_isAnchoredVertically);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "material", _g_get_material);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "bitmapFont", _g_get_bitmapFont);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "trueTypeFont", _g_get_trueTypeFont);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "ambigiousFont", _g_get_ambigiousFont);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "text", _g_get_text);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "defaultFontSize", _g_get_defaultFontSize);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "fontSize", _g_get_fontSize);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "fontStyle", _g_get_fontStyle);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "alignment", _g_get_alignment);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "applyGradient", _g_get_applyGradient);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "gradientTop", _g_get_gradientTop);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "gradientBottom", _g_get_gradientBottom);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "spacingX", _g_get_spacingX);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "spacingY", _g_get_spacingY);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "useFloatSpacing", _g_get_useFloatSpacing);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "floatSpacingX", _g_get_floatSpacingX);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "floatSpacingY", _g_get_floatSpacingY);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "effectiveSpacingY", _g_get_effectiveSpacingY);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "effectiveSpacingX", _g_get_effectiveSpacingX);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "overflowEllipsis", _g_get_overflowEllipsis);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "overflowWidth", _g_get_overflowWidth);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "supportEncoding", _g_get_supportEncoding);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "symbolStyle", _g_get_symbolStyle);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "overflowMethod", _g_get_overflowMethod);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "multiLine", _g_get_multiLine);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "localCorners", _g_get_localCorners);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "worldCorners", _g_get_worldCorners);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "drawingDimensions", _g_get_drawingDimensions);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "maxLineCount", _g_get_maxLineCount);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "effectStyle", _g_get_effectStyle);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "effectColor", _g_get_effectColor);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "effectDistance", _g_get_effectDistance);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "processedText", _g_get_processedText);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "printedSize", _g_get_printedSize);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "localSize", _g_get_localSize);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "modifier", _g_get_modifier);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "printedText", _g_get_printedText);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "keepCrispWhenShrunk", _g_get_keepCrispWhenShrunk);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "CheckUnSupportChar", _g_get_CheckUnSupportChar);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "customModifier", _g_get_customModifier);
            
			// Setter entries: assigning label.text = v from Lua runs _s_set_text with the label at
			// position 1 and v at position 2; every setter returns 0 results.
			XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "material", _s_set_material);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "bitmapFont", _s_set_bitmapFont);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "trueTypeFont", _s_set_trueTypeFont);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "ambigiousFont", _s_set_ambigiousFont);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "text", _s_set_text);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "fontSize", _s_set_fontSize);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "fontStyle", _s_set_fontStyle);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "alignment", _s_set_alignment);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "applyGradient", _s_set_applyGradient);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "gradientTop", _s_set_gradientTop);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "gradientBottom", _s_set_gradientBottom);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "spacingX", _s_set_spacingX);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "spacingY", _s_set_spacingY);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "useFloatSpacing", _s_set_useFloatSpacing);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "floatSpacingX", _s_set_floatSpacingX);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "floatSpacingY", _s_set_floatSpacingY);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "overflowEllipsis", _s_set_overflowEllipsis);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "overflowWidth", _s_set_overflowWidth);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "supportEncoding", _s_set_supportEncoding);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "symbolStyle", _s_set_symbolStyle);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "overflowMethod", _s_set_overflowMethod);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "multiLine", _s_set_multiLine);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "maxLineCount", _s_set_maxLineCount);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "effectStyle", _s_set_effectStyle);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "effectColor", _s_set_effectColor);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "effectDistance", _s_set_effectDistance);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "modifier", _s_set_modifier);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "keepCrispWhenShrunk", _s_set_keepCrispWhenShrunk);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "CheckUnSupportChar", _s_set_CheckUnSupportChar);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "customModifier", _s_set_customModifier);
			
			
			// Closes the object part; the null arguments supply none of the extra handlers this
			// call accepts, so lookups rely on the entries registered above.
			XLua.Utils.EndObjectRegister(typeof(UILabel), L, translator_of_L, null, null,
			    null, null, null);

		    // Opens the class part with __CreateInstance as the constructor run when Lua calls the
		    // class itself; the 1 counts the single class field registered next, and the two zeros
		    // mean no static getters or setters.
		    XLua.Utils.BeginClassRegister(typeof(UILabel), L, __CreateInstance, 1, 0, 0);
			// Lets Lua code reach the System.Type of UILabel through the class table, for calls
			// that need a Type argument.
			XLua.Utils.RegisterObject(L, translator_of_L, XLua.Utils.CLS_IDX, "UnderlyingSystemType", typeof(UILabel));
            
			
			// Closes the class part; it must follow every class-level registration, since entries
			// are added only between Begin and End.
			XLua.Utils.EndClassRegister(typeof(UILabel), L, translator_of_L);
        }
		
		
		/// <summary>
		/// Accepts only the call with nothing but the class on the stack, so UILabel() creates a
		/// label while any argument, as in UILabel(x), skips the branch and ends in the
		/// invalid-arguments error.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            
			try {
				// gettop counts the class value that the call passes first, so a call with no
				// constructor arguments gives 1.
				if(XLua.LuaDLL.Lua.lua_gettop(L) == 1)
				{
				    UILabel gen_ret = new UILabel();
					// The new label is pushed through the translator so Lua receives a reference
					// to it; the return of 1 reports that one result is on the stack.
					translator_of_L.Push(L, gen_ret);
				    
					return 1;
				}
				
			} catch(System.Exception gen_e) {
				// luaL_error raises a Lua error and does not return normally, so the return only
				// satisfies the C# signature; the message carries the full exception text, stack
				// trace included.
				return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
			}
            // Reached when the argument count did not match; the message names the constructor so
            // the failing Lua call can be traced.
            return XLua.LuaDLL.Lua.luaL_error(L, "invalid arguments to UILabel constructor!");
            
        }
        
		/// <summary>
		/// Reads one string from position 2, passes it to FixUnsupportChar and pushes the returned
		/// string as the single Lua result; no argument count or type check happens before the
		/// conversion.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_FixUnsupportChar(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            // Position 1 holds the label because a Lua colon call such as
            // label:FixUnsupportChar(s) passes the receiver first; the same layout holds for every
            // method callback below.
            UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
            
            
            
            try {
                
                {
                    string str = XLua.LuaDLL.Lua.lua_tostring(L, 2);
                    
					string gen_ret = gen_to_be_invoked.FixUnsupportChar( str );
                    XLua.LuaDLL.Lua.lua_pushstring(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
                
                
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
		/// <summary>
		/// Converts position 2 to a Transform through the translator and returns the Vector3[] from
		/// GetSides as one Lua value, so Lua sees a single array object rather than several
		/// results.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetSides(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
            
            
            
            try {
                
                {
                    UnityEngine.Transform relativeTo = (UnityEngine.Transform)translator_of_L.GetObject(L, 2, typeof(UnityEngine.Transform));
                    
					UnityEngine.Vector3[] gen_ret = gen_to_be_invoked.GetSides( relativeTo );
                    translator_of_L.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
                
                
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
		/// <summary>
		/// Takes nothing beyond the label and returns 0 results; extra Lua arguments are ignored
		/// because the stack top is never checked.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ProcessAndRequest(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
            
            
            
            try {
                
                {
                    
                    // The call runs on the label taken from position 1; any exception it throws is
                    // caught below and surfaced to Lua as an error.
                    gen_to_be_invoked.ProcessAndRequest(  );
                    
                    
                    
                    return 0;
                }
                
                
                
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
		/// <summary>
		/// Forwards to MarkAsChanged with no arguments and pushes nothing; like the other
		/// argument-free callbacks, it does not look at the stack beyond position 1.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_MarkAsChanged(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
            
            
            
            try {
                
                {
                    
                    gen_to_be_invoked.MarkAsChanged(  );
                    
                    
                    
                    return 0;
                }
                
                
                
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
		/// <summary>
		/// Runs ProcessText on the label and returns 0 results; arguments after the label are not
		/// read, so passing some from Lua has no effect.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ProcessText(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
            
            
            
            try {
                
                {
                    
                    gen_to_be_invoked.ProcessText(  );
                    
                    
                    
                    return 0;
                }
                
                
                
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
		/// <summary>
		/// Calls MakePixelPerfect on the label and reports 0 results to Lua; no argument count
		/// check is made.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_MakePixelPerfect(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
            
            
            
            try {
                
                {
                    
                    gen_to_be_invoked.MakePixelPerfect(  );
                    
                    
                    
                    return 0;
                }
                
                
                
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
		/// <summary>
		/// Calls AssumeNaturalSize and returns nothing to Lua; only position 1 is read.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_AssumeNaturalSize(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
            
            
            
            try {
                
                {
                    
                    gen_to_be_invoked.AssumeNaturalSize(  );
                    
                    
                    
                    return 0;
                }
                
                
                
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
		/// <summary>
		/// Picks one of two overloads by the type at position 2: the Vector3 form is tried before
		/// the Vector2 form, and both require exactly three stack values with a Lua boolean third.
		/// For label:GetCharacterIndexAtPosition(p, true) gettop is 3; if p is assignable to
		/// Vector3 the first branch runs, otherwise the Vector2 branch. Passing nil or a number
		/// instead of true matches neither branch and ends in the invalid-arguments error.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetCharacterIndexAtPosition(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
            
            
            
            try {
                // The count includes the label, so two Lua arguments give 3.
                int gen_param_count = XLua.LuaDLL.Lua.lua_gettop(L);
            
                // Tested first, so any value that is assignable to Vector3 always takes this
                // branch even if it could also be read as a Vector2.
                if(gen_param_count == 3&& translator_of_L.Assignable<UnityEngine.Vector3>(L, 2)&& XLua.LuaDLL.Lua.lua_type(L, 3) == XLua.LuaTypes.LUA_TBOOLEAN) 
                {
                    UnityEngine.Vector3 worldPosition;translator_of_L.Get(L, 2, out worldPosition);
                    // Safe to read as a boolean here because the condition already checked that
                    // position 3 has Lua type boolean.
                    bool precise = XLua.LuaDLL.Lua.lua_toboolean(L, 3);
                    
                        int gen_ret = gen_to_be_invoked.GetCharacterIndexAtPosition( worldPosition, precise );
                        // The index comes back as a Lua integer, one result.
                        XLua.LuaDLL.Lua.xlua_pushinteger(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // Reached only when position 2 was not assignable to Vector3; the value is then
                // read as a Vector2.
                if(gen_param_count == 3&& translator_of_L.Assignable<UnityEngine.Vector2>(L, 2)&& XLua.LuaDLL.Lua.lua_type(L, 3) == XLua.LuaTypes.LUA_TBOOLEAN) 
                {
                    UnityEngine.Vector2 localPosition;translator_of_L.Get(L, 2, out localPosition);
                    bool precise = XLua.LuaDLL.Lua.lua_toboolean(L, 3);
                    
                        int gen_ret = gen_to_be_invoked.GetCharacterIndexAtPosition( localPosition, precise );
                        XLua.LuaDLL.Lua.xlua_pushinteger(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached when no branch matched, including a wrong argument count; the message names
            // the member so the bad call can be found.
            return XLua.LuaDLL.Lua.luaL_error(L, "invalid arguments to UILabel.GetCharacterIndexAtPosition!");
            
        }
        
		/// <summary>
		/// Same overload choice as GetCharacterIndexAtPosition but with one argument: gettop must
		/// be 2, Vector3 is tested before Vector2, and the word is returned as one Lua string.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetWordAtPosition(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
            
            
            
            try {
                int gen_param_count = XLua.LuaDLL.Lua.lua_gettop(L);
            
                // With label:GetWordAtPosition(p) the stack holds label and p, giving 2; a value
                // assignable to Vector3 is handled here first.
                if(gen_param_count == 2&& translator_of_L.Assignable<UnityEngine.Vector3>(L, 2)) 
                {
                    UnityEngine.Vector3 worldPosition;translator_of_L.Get(L, 2, out worldPosition);
                    
                        string gen_ret = gen_to_be_invoked.GetWordAtPosition( worldPosition );
                        XLua.LuaDLL.Lua.lua_pushstring(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // Taken only when position 2 did not match Vector3, passing it as a Vector2.
                if(gen_param_count == 2&& translator_of_L.Assignable<UnityEngine.Vector2>(L, 2)) 
                {
                    UnityEngine.Vector2 localPosition;translator_of_L.Get(L, 2, out localPosition);
                    
                        string gen_ret = gen_to_be_invoked.GetWordAtPosition( localPosition );
                        XLua.LuaDLL.Lua.lua_pushstring(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Any other count or type combination ends here with a Lua error naming
            // GetWordAtPosition.
            return XLua.LuaDLL.Lua.luaL_error(L, "invalid arguments to UILabel.GetWordAtPosition!");
            
        }
        
		/// <summary>
		/// Converts position 2 with xlua_tointeger and returns the word at that index as a string;
		/// there is no type check, so a non-number index reaches GetWordAtCharacterIndex as
		/// whatever that conversion yields.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetWordAtCharacterIndex(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
            
            
            
            try {
                
                {
                    int characterIndex = XLua.LuaDLL.Lua.xlua_tointeger(L, 2);
                    
					string gen_ret = gen_to_be_invoked.GetWordAtCharacterIndex( characterIndex );
                    XLua.LuaDLL.Lua.lua_pushstring(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
                
                
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
		/// <summary>
		/// Mirrors GetWordAtPosition: exactly one argument, tried as Vector3 and then as Vector2,
		/// with the URL returned as one Lua string.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetUrlAtPosition(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
            
            
            
            try {
                int gen_param_count = XLua.LuaDLL.Lua.lua_gettop(L);
            
                // The Vector3 branch is checked first; the stack must hold exactly the label and
                // one position.
                if(gen_param_count == 2&& translator_of_L.Assignable<UnityEngine.Vector3>(L, 2)) 
                {
                    UnityEngine.Vector3 worldPosition;translator_of_L.Get(L, 2, out worldPosition);
                    
                        string gen_ret = gen_to_be_invoked.GetUrlAtPosition( worldPosition );
                        XLua.LuaDLL.Lua.lua_pushstring(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // Fallback to the Vector2 overload when position 2 did not match Vector3.
                if(gen_param_count == 2&& translator_of_L.Assignable<UnityEngine.Vector2>(L, 2)) 
                {
                    UnityEngine.Vector2 localPosition;translator_of_L.Get(L, 2, out localPosition);
                    
                        string gen_ret = gen_to_be_invoked.GetUrlAtPosition( localPosition );
                        XLua.LuaDLL.Lua.lua_pushstring(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached when neither overload matched; the error names GetUrlAtPosition.
            return XLua.LuaDLL.Lua.luaL_error(L, "invalid arguments to UILabel.GetUrlAtPosition!");
            
        }
        
		/// <summary>
		/// Reads an integer index from position 2 and returns the URL from GetUrlAtCharacterIndex
		/// as a Lua string, with no count or type check beforehand.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetUrlAtCharacterIndex(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
            
            
            
            try {
                
                {
                    int characterIndex = XLua.LuaDLL.Lua.xlua_tointeger(L, 2);
                    
					string gen_ret = gen_to_be_invoked.GetUrlAtCharacterIndex( characterIndex );
                    XLua.LuaDLL.Lua.lua_pushstring(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
                
                
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
		/// <summary>
		/// Reads the current index as an int from position 2 and a UnityEngine.KeyCode from
		/// position 3 through the translator's enum conversion, then returns the index computed by
		/// GetCharacterIndex as a Lua integer.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetCharacterIndex(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
            
            
            
            try {
                
                {
                    int currentIndex = XLua.LuaDLL.Lua.xlua_tointeger(L, 2);
                    UnityEngine.KeyCode key;translator_of_L.Get(L, 3, out key);
                    
					int gen_ret = gen_to_be_invoked.GetCharacterIndex( currentIndex, key );
                    XLua.LuaDLL.Lua.xlua_pushinteger(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
                
                
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
		/// <summary>
		/// Reads six arguments at fixed positions: start and end indices at 2 and 3, caret and
		/// highlight UIGeometry objects at 4 and 5, and their colors at 6 and 7; nothing is pushed
		/// back, so the callback returns 0.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_PrintOverlay(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
            
            
            
            try {
                
                {
                    int start = XLua.LuaDLL.Lua.xlua_tointeger(L, 2);
                    int end = XLua.LuaDLL.Lua.xlua_tointeger(L, 3);
                    UIGeometry caret = (UIGeometry)translator_of_L.GetObject(L, 4, typeof(UIGeometry));
                    UIGeometry highlight = (UIGeometry)translator_of_L.GetObject(L, 5, typeof(UIGeometry));
                    // Colors are read with the translator's out-parameter Get for the Color struct
                    // rather than GetObject, which is used above for the UIGeometry class
                    // arguments.
                    UnityEngine.Color caretColor;translator_of_L.Get(L, 6, out caretColor);
                    UnityEngine.Color highlightColor;translator_of_L.Get(L, 7, out highlightColor);
                    
                    gen_to_be_invoked.PrintOverlay( start, end, caret, highlight, caretColor, highlightColor );
                    
                    
                    
                    return 0;
                }
                
                
                
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
		/// <summary>
		/// Passes three BetterList objects for vertices, UVs and colors, taken from positions 2 to
		/// 4 in that order, straight to OnFill; nothing is pushed back to Lua.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_OnFill(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
            
            
            
            try {
                
                {
                    BetterList<UnityEngine.Vector3> verts = (BetterList<UnityEngine.Vector3>)translator_of_L.GetObject(L, 2, typeof(BetterList<UnityEngine.Vector3>));
                    BetterList<UnityEngine.Vector2> uvs = (BetterList<UnityEngine.Vector2>)translator_of_L.GetObject(L, 3, typeof(BetterList<UnityEngine.Vector2>));
                    BetterList<UnityEngine.Color> cols = (BetterList<UnityEngine.Color>)translator_of_L.GetObject(L, 4, typeof(BetterList<UnityEngine.Color>));
                    
                    gen_to_be_invoked.OnFill( verts, uvs, cols );
                    
                    
                    
                    return 0;
                }
                
                
                
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
		/// <summary>
		/// Takes a Vector3 BetterList at position 2 and a start index at position 3, then returns
		/// the Vector2 from ApplyOffset through the dedicated Vector2 push as one result.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ApplyOffset(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
            
            
            
            try {
                
                {
                    BetterList<UnityEngine.Vector3> verts = (BetterList<UnityEngine.Vector3>)translator_of_L.GetObject(L, 2, typeof(BetterList<UnityEngine.Vector3>));
                    int start = XLua.LuaDLL.Lua.xlua_tointeger(L, 3);
                    
					UnityEngine.Vector2 gen_ret = gen_to_be_invoked.ApplyOffset( verts, start );
                    translator_of_L.PushUnityEngineVector2(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
                
                
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
		/// <summary>
		/// Reads seven positional arguments: three BetterList objects, start and end indices as
		/// integers, and x and y as Lua numbers narrowed from double to float; the callback returns
		/// no results.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ApplyShadow(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
            
            
            
            try {
                
                {
                    BetterList<UnityEngine.Vector3> verts = (BetterList<UnityEngine.Vector3>)translator_of_L.GetObject(L, 2, typeof(BetterList<UnityEngine.Vector3>));
                    BetterList<UnityEngine.Vector2> uvs = (BetterList<UnityEngine.Vector2>)translator_of_L.GetObject(L, 3, typeof(BetterList<UnityEngine.Vector2>));
                    BetterList<UnityEngine.Color> cols = (BetterList<UnityEngine.Color>)translator_of_L.GetObject(L, 4, typeof(BetterList<UnityEngine.Color>));
                    int start = XLua.LuaDLL.Lua.xlua_tointeger(L, 5);
                    int end = XLua.LuaDLL.Lua.xlua_tointeger(L, 6);
                    // The (float) cast narrows the double from lua_tonumber, so very precise
                    // offsets lose digits before reaching ApplyShadow.
                    float x = (float)XLua.LuaDLL.Lua.lua_tonumber(L, 7);
                    float y = (float)XLua.LuaDLL.Lua.lua_tonumber(L, 8);
                    
                    gen_to_be_invoked.ApplyShadow( verts, uvs, cols, start, end, x, y );
                    
                    
                    
                    return 0;
                }
                
                
                
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
		/// <summary>
		/// Reads a string from position 2 and returns the int from CalculateOffsetToFit as a Lua
		/// integer, one result.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CalculateOffsetToFit(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
            
            
            
            try {
                
                {
                    string text = XLua.LuaDLL.Lua.lua_tostring(L, 2);
                    
					int gen_ret = gen_to_be_invoked.CalculateOffsetToFit( text );
                    XLua.LuaDLL.Lua.xlua_pushinteger(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
                
                
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
		/// <summary>
		/// Calls SetCurrentProgress with no arguments and returns 0 results; nothing after the
		/// label is read.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetCurrentProgress(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
            
            
            
            try {
                
                {
                    
                    gen_to_be_invoked.SetCurrentProgress(  );
                    
                    
                    
                    return 0;
                }
                
                
                
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
		/// <summary>
		/// Forwards to SetCurrentPercent on the label; no values are read from the stack after
		/// position 1 and none are pushed.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetCurrentPercent(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
            
            
            
            try {
                
                {
                    
                    gen_to_be_invoked.SetCurrentPercent(  );
                    
                    
                    
                    return 0;
                }
                
                
                
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
		/// <summary>
		/// Runs SetCurrentSelection on the label and returns 0 results, ignoring any extra Lua
		/// arguments.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetCurrentSelection(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
            
            
            
            try {
                
                {
                    
                    gen_to_be_invoked.SetCurrentSelection(  );
                    
                    
                    
                    return 0;
                }
                
                
                
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
		/// <summary>
		/// Turns the C# out parameter into a second Lua result: both overloads push the bool from
		/// Wrap and then finalText, returning 2. With label:Wrap(s) the stack holds 2 values and
		/// the first branch runs; with label:Wrap(s, 3) it holds 3, position 3 is a number, and the
		/// overload taking maxLineCount runs with 3. The text may be nil or a string; a number or
		/// table at position 2 matches neither branch.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Wrap(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
            
            
            
            try {
                int gen_param_count = XLua.LuaDLL.Lua.lua_gettop(L);
            
                if(gen_param_count == 2&& (XLua.LuaDLL.Lua.lua_isnil(L, 2) || XLua.LuaDLL.Lua.lua_type(L, 2) == XLua.LuaTypes.LUA_TSTRING)) 
                {
                    string text = XLua.LuaDLL.Lua.lua_tostring(L, 2);
                    // Declared without a value because Wrap assigns it as an out argument before
                    // it is pushed.
                    string finalText;
                    
                    bool gen_ret = gen_to_be_invoked.Wrap( text, out finalText );
                    // Push order fixes Lua's result order: local ok, shown = label:Wrap(s) gets
                    // the bool first and the wrapped string second.
                    XLua.LuaDLL.Lua.lua_pushboolean(L, gen_ret);
                        XLua.LuaDLL.Lua.lua_pushstring(L, finalText);
                    
                    
                    
                    
                    return 2;
                }
                // Needs a Lua number at position 3; a string such as "3" there does not match and
                // the call falls through to the error below.
                if(gen_param_count == 3&& (XLua.LuaDLL.Lua.lua_isnil(L, 2) || XLua.LuaDLL.Lua.lua_type(L, 2) == XLua.LuaTypes.LUA_TSTRING)&& XLua.LuaDLL.Lua.lua_type(L, 3) == XLua.LuaTypes.LUA_TNUMBER) 
                {
                    string text = XLua.LuaDLL.Lua.lua_tostring(L, 2);
                    int maxLineCount = XLua.LuaDLL.Lua.xlua_tointeger(L, 3);
                    string finalText;
                    
                    bool gen_ret = gen_to_be_invoked.Wrap( text, out finalText, maxLineCount );
                    XLua.LuaDLL.Lua.lua_pushboolean(L, gen_ret);
                        XLua.LuaDLL.Lua.lua_pushstring(L, finalText);
                    
                    
                    
                    
                    return 2;
                }
                
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached for any other count or argument types; the error names UILabel.Wrap.
            return XLua.LuaDLL.Lua.luaL_error(L, "invalid arguments to UILabel.Wrap!");
            
        }
        
		/// <summary>
		/// Calls UpdateNGUIText on the label and returns 0 results; only position 1 is read.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_UpdateNGUIText(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
            
            
            
            try {
                
                {
                    
                    gen_to_be_invoked.UpdateNGUIText(  );
                    
                    
                    
                    return 0;
                }
                
                
                
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
		/// <summary>
		/// Hands the value at position 2 to SetData typed only as object, so no type check happens
		/// here and SetData receives whatever the translator produces for it.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetData(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
            
            
            
            try {
                
                {
                    object data = translator_of_L.GetObject(L, 2, typeof(object));
                    
                    gen_to_be_invoked.SetData( data );
                    
                    
                    
                    return 0;
                }
                
                
                
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
		/// <summary>
		/// Calls the static ClientHelper.SendRequest with the label as its first argument, so Lua
		/// uses it like a label method. Position 2 chooses the overload: a Lua number takes the int
		/// branch, tested first; otherwise a value assignable to GameRequestType takes the enum
		/// branch. Example: label:SendRequest(7, a, b) has 4 stack values and a number at position
		/// 2, so the int branch runs with args holding a and b.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SendRequest(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
            
            
            
            try {
                int gen_param_count = XLua.LuaDLL.Lua.lua_gettop(L);
            
                // Position 3 may be absent (LUA_TNONE), which allows a call with only the request
                // type; when present, it must be assignable to object.
                if(gen_param_count >= 2&& XLua.LuaDLL.Lua.lua_type(L, 2) == XLua.LuaTypes.LUA_TNUMBER&& (XLua.LuaDLL.Lua.lua_type(L, 3) == XLua.LuaTypes.LUA_TNONE || translator_of_L.Assignable<object>(L, 3))) 
                {
                    int gameRequestType = XLua.LuaDLL.Lua.xlua_tointeger(L, 2);
                    // GetParams gathers every value from position 3 to the top of the stack into
                    // the params array, so any number of trailing Lua arguments is accepted.
                    object[] args = translator_of_L.GetParams<object>(L, 3);
                    
                    ClientHelper.SendRequest( gen_to_be_invoked, gameRequestType, args );
                    
                    
                    return 0;
                }
                // Reached only when position 2 is not a Lua number, so a numeric request type
                // never takes this enum branch.
                if(gen_param_count >= 2&& translator_of_L.Assignable<GameRequestType>(L, 2)&& (XLua.LuaDLL.Lua.lua_type(L, 3) == XLua.LuaTypes.LUA_TNONE || translator_of_L.Assignable<object>(L, 3))) 
                {
                    // The request type is converted into the GameRequestType enum before the
                    // trailing arguments are gathered.
                    GameRequestType gameRequestType;translator_of_L.Get(L, 2, out gameRequestType);
                    object[] args = translator_of_L.GetParams<object>(L, 3);
                    
                    ClientHelper.SendRequest( gen_to_be_invoked, gameRequestType, args );
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached when position 2 is neither a number nor assignable to GameRequestType, or
            // when fewer than two stack values are present.
            return XLua.LuaDLL.Lua.luaL_error(L, "invalid arguments to UILabel.SendRequest!");
            
        }
        
		/// <summary>
		/// Single-form counterpart of SendRequest: position 2 is read as GameRequestType through
		/// the translator and every later value is gathered into args before calling
		/// ClientHelper.SendPassportRequest with the label first; no count or type check precedes
		/// the conversions.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SendPassportRequest(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
            
            
            
            try {
                
                {
                    GameRequestType gameRequestType;translator_of_L.Get(L, 2, out gameRequestType);
                    object[] args = translator_of_L.GetParams<object>(L, 3);
                    
                    ClientHelper.SendPassportRequest( gen_to_be_invoked, gameRequestType, args );
                    
                    
                    
                    return 0;
                }
                
                
                
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        
		/// <summary>
		/// Pushes finalFontSize as a Lua integer. Unlike the method callbacks, each getter reads
		/// the label inside the try block, so a failure while fetching it is also reported as a Lua
		/// error; the return of 1 after the block is reached only on success.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_finalFontSize(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    XLua.LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.finalFontSize);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes isAnchoredHorizontally as a Lua boolean; it has no setter entry, so Lua can only
		/// read it.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_isAnchoredHorizontally(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    XLua.LuaDLL.Lua.lua_pushboolean(L, gen_to_be_invoked.isAnchoredHorizontally);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes isAnchoredVertically as a Lua boolean; like the horizontal flag it is registered
		/// as a getter only.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_isAnchoredVertically(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    XLua.LuaDLL.Lua.lua_pushboolean(L, gen_to_be_invoked.isAnchoredVertically);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes the label's material through the general Push as one object reference.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_material(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    translator_of_L.Push(L, gen_to_be_invoked.material);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes bitmapFont through the translator's general Push; the setter below reads it back
		/// as a UIFont.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_bitmapFont(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    translator_of_L.Push(L, gen_to_be_invoked.bitmapFont);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes trueTypeFont as one object; its setter expects a UnityEngine.Font.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_trueTypeFont(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    translator_of_L.Push(L, gen_to_be_invoked.trueTypeFont);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes ambigiousFont through the general Push; its setter accepts any
		/// UnityEngine.Object.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_ambigiousFont(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    translator_of_L.Push(L, gen_to_be_invoked.ambigiousFont);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes text as a Lua string, one result.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_text(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    XLua.LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.text);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes defaultFontSize as a Lua integer; it is registered as a getter only.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_defaultFontSize(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    XLua.LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.defaultFontSize);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes fontSize as a Lua integer; the matching setter reads an integer back from
		/// position 2.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_fontSize(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    XLua.LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.fontSize);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes the fontStyle enum through the translator's general Push.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_fontStyle(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    translator_of_L.Push(L, gen_to_be_invoked.fontStyle);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes the alignment enum through the general Push; the setter converts it back to
		/// NGUIText.Alignment.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_alignment(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    translator_of_L.Push(L, gen_to_be_invoked.alignment);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes applyGradient as a Lua boolean.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_applyGradient(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    XLua.LuaDLL.Lua.lua_pushboolean(L, gen_to_be_invoked.applyGradient);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes gradientTop through the translator's dedicated Color push, one result.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_gradientTop(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    translator_of_L.PushUnityEngineColor(L, gen_to_be_invoked.gradientTop);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes gradientBottom with the dedicated Color push, matching gradientTop.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_gradientBottom(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    translator_of_L.PushUnityEngineColor(L, gen_to_be_invoked.gradientBottom);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes spacingX as a Lua integer; the float form is exposed separately as floatSpacingX.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_spacingX(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    XLua.LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.spacingX);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes spacingY as a Lua integer; floatSpacingY holds the float form.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_spacingY(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    XLua.LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.spacingY);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes useFloatSpacing as a Lua boolean.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_useFloatSpacing(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    XLua.LuaDLL.Lua.lua_pushboolean(L, gen_to_be_invoked.useFloatSpacing);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes floatSpacingX as a Lua number.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_floatSpacingX(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    XLua.LuaDLL.Lua.lua_pushnumber(L, gen_to_be_invoked.floatSpacingX);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes floatSpacingY as a Lua number.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_floatSpacingY(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    XLua.LuaDLL.Lua.lua_pushnumber(L, gen_to_be_invoked.floatSpacingY);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes effectiveSpacingY as a Lua number; this value has no setter entry.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_effectiveSpacingY(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    XLua.LuaDLL.Lua.lua_pushnumber(L, gen_to_be_invoked.effectiveSpacingY);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes effectiveSpacingX as a Lua number; like its Y counterpart it is read-only from
		/// Lua.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_effectiveSpacingX(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    XLua.LuaDLL.Lua.lua_pushnumber(L, gen_to_be_invoked.effectiveSpacingX);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes overflowEllipsis as a Lua boolean.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_overflowEllipsis(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    XLua.LuaDLL.Lua.lua_pushboolean(L, gen_to_be_invoked.overflowEllipsis);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes overflowWidth as a Lua integer.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_overflowWidth(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    XLua.LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.overflowWidth);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes supportEncoding as a Lua boolean.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_supportEncoding(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    XLua.LuaDLL.Lua.lua_pushboolean(L, gen_to_be_invoked.supportEncoding);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes the symbolStyle enum through the general Push; its setter converts back to
		/// NGUIText.SymbolStyle.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_symbolStyle(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    translator_of_L.Push(L, gen_to_be_invoked.symbolStyle);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes the overflowMethod enum; its setter converts back to UILabel.Overflow.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_overflowMethod(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    translator_of_L.Push(L, gen_to_be_invoked.overflowMethod);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes multiLine as a Lua boolean.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_multiLine(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    XLua.LuaDLL.Lua.lua_pushboolean(L, gen_to_be_invoked.multiLine);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes localCorners through the general Push as one value; it has no setter entry.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_localCorners(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    translator_of_L.Push(L, gen_to_be_invoked.localCorners);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes worldCorners as one value through the general Push; read-only from Lua.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_worldCorners(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    translator_of_L.Push(L, gen_to_be_invoked.worldCorners);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes drawingDimensions through the dedicated Vector4 push; read-only from Lua.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_drawingDimensions(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    translator_of_L.PushUnityEngineVector4(L, gen_to_be_invoked.drawingDimensions);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes maxLineCount as a Lua integer.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_maxLineCount(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    XLua.LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.maxLineCount);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes the effectStyle enum; its setter converts back to UILabel.Effect.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_effectStyle(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    translator_of_L.Push(L, gen_to_be_invoked.effectStyle);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes effectColor with the dedicated Color push.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_effectColor(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    translator_of_L.PushUnityEngineColor(L, gen_to_be_invoked.effectColor);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes effectDistance with the dedicated Vector2 push.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_effectDistance(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    translator_of_L.PushUnityEngineVector2(L, gen_to_be_invoked.effectDistance);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes processedText as a Lua string; there is no setter entry for it.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_processedText(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    XLua.LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.processedText);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes printedSize with the dedicated Vector2 push; read-only from Lua.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_printedSize(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    translator_of_L.PushUnityEngineVector2(L, gen_to_be_invoked.printedSize);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes localSize with the dedicated Vector2 push; read-only from Lua.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_localSize(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    translator_of_L.PushUnityEngineVector2(L, gen_to_be_invoked.localSize);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes the modifier enum through the general Push; its setter converts back to
		/// UILabel.Modifier.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_modifier(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    translator_of_L.Push(L, gen_to_be_invoked.modifier);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes printedText as a Lua string; it has no setter entry.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_printedText(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    XLua.LuaDLL.Lua.lua_pushstring(L, gen_to_be_invoked.printedText);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes keepCrispWhenShrunk through the general Push; its setter converts back to
		/// UILabel.Crispness.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_keepCrispWhenShrunk(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    translator_of_L.Push(L, gen_to_be_invoked.keepCrispWhenShrunk);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes CheckUnSupportChar as a Lua boolean.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_CheckUnSupportChar(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    XLua.LuaDLL.Lua.lua_pushboolean(L, gen_to_be_invoked.CheckUnSupportChar);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Pushes the customModifier delegate through the general Push as one value.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_customModifier(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                    translator_of_L.Push(L, gen_to_be_invoked.customModifier);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		/// <summary>
		/// Reads position 2 as a UnityEngine.Material through the translator's typed GetObject and
		/// assigns it; every setter returns 0 because nothing is pushed.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_material(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                gen_to_be_invoked.material = (UnityEngine.Material)translator_of_L.GetObject(L, 2, typeof(UnityEngine.Material));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// Reads position 2 as a UIFont through GetObject and assigns it to bitmapFont.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_bitmapFont(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                gen_to_be_invoked.bitmapFont = (UIFont)translator_of_L.GetObject(L, 2, typeof(UIFont));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// Reads position 2 as a UnityEngine.Font and assigns it to trueTypeFont.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_trueTypeFont(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                gen_to_be_invoked.trueTypeFont = (UnityEngine.Font)translator_of_L.GetObject(L, 2, typeof(UnityEngine.Font));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// Reads position 2 typed only as UnityEngine.Object, so ambigiousFont receives any Unity
		/// object the translator returns.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_ambigiousFont(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                gen_to_be_invoked.ambigiousFont = (UnityEngine.Object)translator_of_L.GetObject(L, 2, typeof(UnityEngine.Object));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// Assigns the string at position 2; lua_tostring also converts a Lua number, so label.text
		/// = 5 stores "5".
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_text(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                gen_to_be_invoked.text = XLua.LuaDLL.Lua.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// Reads position 2 with xlua_tointeger; no type check comes first, so a non-number value
		/// is stored as whatever that conversion gives.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_fontSize(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                gen_to_be_invoked.fontSize = XLua.LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// Reads the enum into a local through the out-parameter Get, then assigns it, the same
		/// two-step form used by the other struct and enum setters.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_fontStyle(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                UnityEngine.FontStyle gen_value;translator_of_L.Get(L, 2, out gen_value);
				gen_to_be_invoked.fontStyle = gen_value;
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// Converts position 2 into NGUIText.Alignment before assigning alignment.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_alignment(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                NGUIText.Alignment gen_value;translator_of_L.Get(L, 2, out gen_value);
				gen_to_be_invoked.alignment = gen_value;
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// Lua truthiness applies: only nil and false give false, so label.applyGradient = 0 turns
		/// the gradient on.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_applyGradient(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                gen_to_be_invoked.applyGradient = XLua.LuaDLL.Lua.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// Reads a Color with the translator's Get for that struct and assigns it to gradientTop as
		/// a whole value.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_gradientTop(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                UnityEngine.Color gen_value;translator_of_L.Get(L, 2, out gen_value);
				gen_to_be_invoked.gradientTop = gen_value;
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// Reads a Color from position 2 and assigns it to gradientBottom, as for gradientTop.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_gradientBottom(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                UnityEngine.Color gen_value;translator_of_L.Get(L, 2, out gen_value);
				gen_to_be_invoked.gradientBottom = gen_value;
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// Assigns spacingX from the integer conversion of position 2.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_spacingX(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                gen_to_be_invoked.spacingX = XLua.LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// Assigns spacingY from the integer conversion of position 2.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_spacingY(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                gen_to_be_invoked.spacingY = XLua.LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// Follows Lua truthiness: nil and false clear useFloatSpacing, and any other value sets
		/// it.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_useFloatSpacing(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                gen_to_be_invoked.useFloatSpacing = XLua.LuaDLL.Lua.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// The (float) cast narrows the Lua double before it reaches floatSpacingX.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_floatSpacingX(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                gen_to_be_invoked.floatSpacingX = (float)XLua.LuaDLL.Lua.lua_tonumber(L, 2);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// Narrows the Lua number at position 2 to float before assigning floatSpacingY.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_floatSpacingY(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                gen_to_be_invoked.floatSpacingY = (float)XLua.LuaDLL.Lua.lua_tonumber(L, 2);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// Uses lua_toboolean, so only nil and false clear overflowEllipsis.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_overflowEllipsis(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                gen_to_be_invoked.overflowEllipsis = XLua.LuaDLL.Lua.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// Assigns overflowWidth from the integer conversion of position 2.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_overflowWidth(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                gen_to_be_invoked.overflowWidth = XLua.LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// Uses Lua truthiness: nil and false clear supportEncoding, any other value sets it.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_supportEncoding(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                gen_to_be_invoked.supportEncoding = XLua.LuaDLL.Lua.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// Converts position 2 into NGUIText.SymbolStyle before assigning symbolStyle.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_symbolStyle(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                NGUIText.SymbolStyle gen_value;translator_of_L.Get(L, 2, out gen_value);
				gen_to_be_invoked.symbolStyle = gen_value;
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// Converts position 2 into UILabel.Overflow before assigning overflowMethod.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_overflowMethod(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                UILabel.Overflow gen_value;translator_of_L.Get(L, 2, out gen_value);
				gen_to_be_invoked.overflowMethod = gen_value;
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// Uses lua_toboolean, so a missing or nil value clears multiLine.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_multiLine(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                gen_to_be_invoked.multiLine = XLua.LuaDLL.Lua.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// Assigns maxLineCount from the integer conversion of position 2.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_maxLineCount(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                gen_to_be_invoked.maxLineCount = XLua.LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// Converts position 2 into UILabel.Effect before assigning effectStyle.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_effectStyle(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                UILabel.Effect gen_value;translator_of_L.Get(L, 2, out gen_value);
				gen_to_be_invoked.effectStyle = gen_value;
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// Reads a Color from position 2 and assigns it to effectColor.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_effectColor(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                UnityEngine.Color gen_value;translator_of_L.Get(L, 2, out gen_value);
				gen_to_be_invoked.effectColor = gen_value;
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// Reads a Vector2 from position 2 with the translator's struct Get and assigns it to
		/// effectDistance.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_effectDistance(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                UnityEngine.Vector2 gen_value;translator_of_L.Get(L, 2, out gen_value);
				gen_to_be_invoked.effectDistance = gen_value;
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// Converts position 2 into UILabel.Modifier before assigning modifier.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_modifier(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                UILabel.Modifier gen_value;translator_of_L.Get(L, 2, out gen_value);
				gen_to_be_invoked.modifier = gen_value;
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// Converts position 2 into UILabel.Crispness before assigning keepCrispWhenShrunk.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_keepCrispWhenShrunk(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                UILabel.Crispness gen_value;translator_of_L.Get(L, 2, out gen_value);
				gen_to_be_invoked.keepCrispWhenShrunk = gen_value;
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// Uses Lua truthiness: nil and false clear CheckUnSupportChar, any other value sets it.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_CheckUnSupportChar(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                gen_to_be_invoked.CheckUnSupportChar = XLua.LuaDLL.Lua.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		/// <summary>
		/// Turns the Lua value at position 2 into a UILabel.ModifierFunc delegate through the
		/// translator, so a Lua function can serve as the label's custom modifier.
		/// </summary>
		[XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_customModifier(System.IntPtr L)
        {
		    XLua.ObjectTranslator translator_of_L = XLua.ObjectTranslatorPool.Instance.Find(L);
            try {
                UILabel gen_to_be_invoked = (UILabel)translator_of_L.FastGetCSObj(L, 1);
                gen_to_be_invoked.customModifier = translator_of_L.GetDelegate<UILabel.ModifierFunc>(L, 2);
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
