/*
 * Exposes UIScrollView to Lua scripts running under XLua. __Register fills the type's Lua tables
 * with instance methods, property getters and setters, a constructor and one static member, and
 * each entry points at one of the static callbacks below. Each instance callback gets only the Lua
 * state pointer. It looks up the ObjectTranslator for that state, reads the scroll view from stack
 * slot 1 and any arguments from the slots after it, calls the matching C# member, and pushes at
 * most one result. A C# exception becomes a Lua error carrying the exception text, and an
 * overloaded method whose arguments fit no branch raises an "invalid arguments" error. SendRequest
 * and SendPassportRequest forward to static ClientHelper methods, with the scroll view as their
 * first argument.
 */
using System;
using XLua;
using LuaDLL = XLua.LuaDLL;
using RealStatePtr = System.IntPtr;


namespace CSObjectWrap
{
    using Utils = XLua.Utils;
    /// <summary>
    /// Lua finds members by the strings passed to RegisterFunc, not by these callback names.
    /// Renaming a Lua-visible member therefore means changing its string in __Register; the
    /// callback can keep its name.
    /// </summary>
    public class UIScrollViewWrap
    {
        /// <summary>
        /// Builds two parts for the type. The object part, between BeginObjectRegister and
        /// EndObjectRegister, serves methods and fields reached on instances. The class part,
        /// between BeginClassRegister and EndClassRegister, serves the type itself: its
        /// constructor, its Type object and the static list. Each Begin is closed by its End before
        /// the next part starts, and a part's registrations sit between the two calls.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
			// Find maps the raw state pointer to the ObjectTranslator bound to that state. Every
			// callback below repeats this lookup, because a Lua C function receives nothing except
			// the state pointer.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(UIScrollView);
			// The counts 18, 30 and 23 equal the number of METHOD_IDX, GETTER_IDX and SETTER_IDX
			// registrations that follow. Keep them in step when adding or removing an entry. The
			// leading 0 has no registrations following it here.
			Utils.BeginObjectRegister(type, L, translator, 0, 18, 30, 23);
			
			// Method entries are called from Lua with colon syntax, so the receiver lands in slot
			// 1. For example, sv:Scroll(2.5) gives slot 1 = sv and slot 2 = 2.5, and lua_gettop
			// then reports 2.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShouldMove", _m_ShouldMove);
			// ShouldMove and _ShouldMove are two distinct Lua names, each bound to its own
			// callback, which in turn calls a distinct C# member.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "_ShouldMove", _m__ShouldMove);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RestrictWithinBounds", _m_RestrictWithinBounds);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "DisableSpring", _m_DisableSpring);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "UpdateScrollbars", _m_UpdateScrollbars);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetDragAmount", _m_SetDragAmount);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "InvalidateBounds", _m_InvalidateBounds);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ResetPosition", _m_ResetPosition);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "UpdatePosition", _m_UpdatePosition);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnScrollBar", _m_OnScrollBar);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "MoveRelative", _m_MoveRelative);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "MoveAbsolute", _m_MoveAbsolute);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Press", _m_Press);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Drag", _m_Drag);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Scroll", _m_Scroll);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnPan", _m_OnPan);
			// These two entries are served by static ClientHelper methods, not by calls on the
			// instance. Registering them here lets Lua write sv:SendRequest(...) and have the view
			// passed along as the first argument.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SendRequest", _m_SendRequest);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SendPassportRequest", _m_SendPassportRequest);
			
			// Getter entries run when Lua reads a field, so sv.panel runs _g_get_panel. Seven
			// names have no setter entry below: panel, isDragging, bounds and the four
			// canMove/shouldMove flags. That is where 30 getters against 23 setters comes from.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "panel", _g_get_panel);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "isDragging", _g_get_isDragging);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "bounds", _g_get_bounds);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "canMoveHorizontally", _g_get_canMoveHorizontally);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "canMoveVertically", _g_get_canMoveVertically);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "shouldMoveHorizontally", _g_get_shouldMoveHorizontally);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "shouldMoveVertically", _g_get_shouldMoveVertically);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "currentMomentum", _g_get_currentMomentum);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "movement", _g_get_movement);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "dragEffect", _g_get_dragEffect);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "restrictWithinPanel", _g_get_restrictWithinPanel);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "constrainOnDrag", _g_get_constrainOnDrag);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "disableDragIfFits", _g_get_disableDragIfFits);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "smoothDragStart", _g_get_smoothDragStart);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "iOSDragEmulation", _g_get_iOSDragEmulation);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "scrollWheelFactor", _g_get_scrollWheelFactor);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "momentumAmount", _g_get_momentumAmount);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "dampenStrength", _g_get_dampenStrength);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "horizontalScrollBar", _g_get_horizontalScrollBar);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "verticalScrollBar", _g_get_verticalScrollBar);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "showScrollBars", _g_get_showScrollBars);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "customMovement", _g_get_customMovement);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "contentPivot", _g_get_contentPivot);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "onDragStarted", _g_get_onDragStarted);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "onDragFinished", _g_get_onDragFinished);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "onMomentumMove", _g_get_onMomentumMove);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "onStoppedMoving", _g_get_onStoppedMoving);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "mShouldMove", _g_get_mShouldMove);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "NeedbackPosition", _g_get_NeedbackPosition);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "centerOnChild", _g_get_centerOnChild);
			
			// Setter entries run when Lua assigns a field. The callback finds the object in slot 1
			// and the assigned value in slot 2. Every name here also has a getter above.
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "currentMomentum", _s_set_currentMomentum);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "movement", _s_set_movement);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "dragEffect", _s_set_dragEffect);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "restrictWithinPanel", _s_set_restrictWithinPanel);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "constrainOnDrag", _s_set_constrainOnDrag);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "disableDragIfFits", _s_set_disableDragIfFits);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "smoothDragStart", _s_set_smoothDragStart);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "iOSDragEmulation", _s_set_iOSDragEmulation);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "scrollWheelFactor", _s_set_scrollWheelFactor);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "momentumAmount", _s_set_momentumAmount);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "dampenStrength", _s_set_dampenStrength);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "horizontalScrollBar", _s_set_horizontalScrollBar);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "verticalScrollBar", _s_set_verticalScrollBar);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "showScrollBars", _s_set_showScrollBars);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "customMovement", _s_set_customMovement);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "contentPivot", _s_set_contentPivot);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "onDragStarted", _s_set_onDragStarted);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "onDragFinished", _s_set_onDragFinished);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "onMomentumMove", _s_set_onMomentumMove);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "onStoppedMoving", _s_set_onStoppedMoving);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "mShouldMove", _s_set_mShouldMove);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "NeedbackPosition", _s_set_NeedbackPosition);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "centerOnChild", _s_set_centerOnChild);
			
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    // __CreateInstance becomes the constructor that Lua invokes on the type table. The
		    // three 1s match the single class field, static getter and static setter registered
		    // next.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 1, 1);
			// Places the C# Type object on the class table under UnderlyingSystemType, so Lua can
			// reach typeof(UIScrollView) without a separate lookup.
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(UIScrollView));
			
			
			// list is static: this getter reads the one UIScrollView.list shared by the whole
			// type, not a field of any single scroll view.
			Utils.RegisterFunc(L, Utils.CLS_GETTER_IDX, "list", _g_get_list);
            
			// The static setter has no receiver, so the assigned value arrives in slot 1 rather
			// than slot 2.
			Utils.RegisterFunc(L, Utils.CLS_SETTER_IDX, "list", _s_set_list);
            
			Utils.EndClassRegister(type, L, translator);
        }
        
        
        /// <summary>
        /// MonoPInvokeCallback marks a static method handed to native Lua as a C function pointer.
        /// Ahead-of-time compiled runtimes such as IL2CPP need it for native-to-managed calls, and
        /// every callback here carries it.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                if(LuaDLL.Lua.lua_gettop(L) == 1)
                {
                    
                    UIScrollView gen_ret = new UIScrollView();
                    
                    // The new instance is the single result handed back to Lua, hence the return
                    // value 1.
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                // The message is "c# exception:" followed by the exception's ToString text, so the
                // Lua error includes the exception type, its message and its stack trace.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when the stack count is not 1. With a count of 1, the branch above
            // either returns or throws into the catch.
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to UIScrollView constructor!");
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_ShouldMove(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // The receiver is read and cast before the try, so the catch below converts only
            // exceptions raised by the call itself and by pushing its result.
            UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
            
            
            
            try {
                
                {
                    bool gen_ret = gen_to_be_invoked.ShouldMove(  );
                    LuaDLL.Lua.lua_pushboolean(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m__ShouldMove(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
            
            
            
            try {
                
                {
                    bool gen_ret = gen_to_be_invoked._ShouldMove(  );
                    LuaDLL.Lua.lua_pushboolean(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_RestrictWithinBounds(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
            
            
            
            try {
                
            		// The count includes the receiver in slot 1, so a Lua call with n arguments
            		// yields n + 1.
            		int gen_param_count = LuaDLL.Lua.lua_gettop(L);
            
                if(gen_param_count == 2&& LuaTypes.LUA_TBOOLEAN == LuaDLL.Lua.lua_type(L, 2)) 
                {
                    bool _instant = LuaDLL.Lua.lua_toboolean(L, 2);
                    
                        bool gen_ret = gen_to_be_invoked.RestrictWithinBounds( _instant );
                        LuaDLL.Lua.lua_pushboolean(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // All three flags must be real Lua booleans. A nil or a number in any of them,
                // such as (true, nil, true), drops through to the error instead of being coerced
                // the way lua_toboolean alone would.
                if(gen_param_count == 4&& LuaTypes.LUA_TBOOLEAN == LuaDLL.Lua.lua_type(L, 2) && LuaTypes.LUA_TBOOLEAN == LuaDLL.Lua.lua_type(L, 3) && LuaTypes.LUA_TBOOLEAN == LuaDLL.Lua.lua_type(L, 4)) 
                {
                    // Slots follow the C# parameter order: slot 2 is left, slot 3 is right and
                    // slot 4 is instant.
                    bool _left = LuaDLL.Lua.lua_toboolean(L, 2);
                    bool _right = LuaDLL.Lua.lua_toboolean(L, 3);
                    bool _instant = LuaDLL.Lua.lua_toboolean(L, 4);
                    
                        bool gen_ret = gen_to_be_invoked.RestrictWithinBounds( _left, _right, _instant );
                        LuaDLL.Lua.lua_pushboolean(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Raised only when neither branch matched. A C# exception thrown by a matched call
            // goes to the catch instead and carries the exception text.
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to UIScrollView.RestrictWithinBounds!");
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_DisableSpring(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
            
            
            
            try {
                
                
                
                    gen_to_be_invoked.DisableSpring(  );
                    
                    
                    return 0;
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_UpdateScrollbars(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
            
            
            
            try {
                
            		int gen_param_count = LuaDLL.Lua.lua_gettop(L);
            
                if(gen_param_count == 1) 
                {
                    
                    gen_to_be_invoked.UpdateScrollbars(  );
                    
                    
                    return 0;
                }
                if(gen_param_count == 2&& LuaTypes.LUA_TBOOLEAN == LuaDLL.Lua.lua_type(L, 2)) 
                {
                    bool recalculateBounds = LuaDLL.Lua.lua_toboolean(L, 2);
                    
                    gen_to_be_invoked.UpdateScrollbars( recalculateBounds );
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Also reached when more than one argument follows the receiver, since no branch
            // accepts a count above 2.
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to UIScrollView.UpdateScrollbars!");
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetDragAmount(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
            
            
            
            try {
                
                
                {
                    // Lua numbers are doubles, and the cast rounds them to float. For example, 0.1
                    // becomes the nearest float, about 0.100000001.
                    float x = (float)LuaDLL.Lua.lua_tonumber(L, 2);
                    float y = (float)LuaDLL.Lua.lua_tonumber(L, 3);
                    bool updateScrollbars = LuaDLL.Lua.lua_toboolean(L, 4);
                    
                    gen_to_be_invoked.SetDragAmount( x, y, updateScrollbars );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_InvalidateBounds(RealStatePtr L)
        {
            // Void, argument-free forward like DisableSpring. It pushes nothing, and anything
            // after the receiver is ignored.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
            
            
            
            try {
                
                
                
                    gen_to_be_invoked.InvalidateBounds(  );
                    
                    
                    return 0;
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_ResetPosition(RealStatePtr L)
        {
            // Forwards ResetPosition with no arguments. The return value 0 tells Lua the call
            // produced no results.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
            
            
            
            try {
                
                
                
                    gen_to_be_invoked.ResetPosition(  );
                    
                    
                    return 0;
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_UpdatePosition(RealStatePtr L)
        {
            // Forwards UpdatePosition with no arguments and leaves the Lua stack without results.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
            
            
            
            try {
                
                
                
                    gen_to_be_invoked.UpdatePosition(  );
                    
                    
                    return 0;
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_OnScrollBar(RealStatePtr L)
        {
            // Lets Lua call OnScrollBar directly. Nothing beyond the receiver is read, so it needs
            // no scroll bar argument from Lua.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
            
            
            
            try {
                
                
                
                    gen_to_be_invoked.OnScrollBar(  );
                    
                    
                    return 0;
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_MoveRelative(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
            
            
            
            try {
                
                
                    UnityEngine.Vector3 relative;translator.Get(L, 2, out relative);
                    
                    gen_to_be_invoked.MoveRelative( relative );
                    
                    
                    
                    return 0;
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_MoveAbsolute(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
            
            
            
            try {
                
                
                    UnityEngine.Vector3 absolute;translator.Get(L, 2, out absolute);
                    
                    gen_to_be_invoked.MoveAbsolute( absolute );
                    
                    
                    
                    return 0;
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Press(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
            
            
            
            try {
                
                
                    bool pressed = LuaDLL.Lua.lua_toboolean(L, 2);
                    
                    gen_to_be_invoked.Press( pressed );
                    
                    
                    
                    return 0;
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Drag(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
            
            
            
            try {
                
                
                
                    gen_to_be_invoked.Drag(  );
                    
                    
                    return 0;
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Scroll(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
            
            
            
            try {
                
                
                    float delta = (float)LuaDLL.Lua.lua_tonumber(L, 2);
                    
                    gen_to_be_invoked.Scroll( delta );
                    
                    
                    
                    return 0;
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_OnPan(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
            
            
            
            try {
                
                
                    UnityEngine.Vector2 totalDelta;translator.Get(L, 2, out totalDelta);
                    
                    gen_to_be_invoked.OnPan( totalDelta );
                    
                    
                    
                    return 0;
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SendRequest(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
            
            
            
            try {
                
            		int gen_param_count = LuaDLL.Lua.lua_gettop(L);
            
                // Only slot 3 is type-tested, and it must be absent or assignable to object. Any
                // number of further trailing values is accepted, since the count check is >= 2.
                if(gen_param_count >= 2&& LuaTypes.LUA_TNUMBER == LuaDLL.Lua.lua_type(L, 2) && (LuaTypes.LUA_TNONE == LuaDLL.Lua.lua_type(L, 3) || translator.Assignable<System.Object>(L, 3))) 
                {
                    int type = LuaDLL.Lua.xlua_tointeger(L, 2);
                    // GetParams gathers slot 3 and every slot above it into one object array,
                    // passed as the last argument.
                    System.Object[] parms = translator.GetParams<System.Object>(L, 3);
                    
                    ClientHelper.SendRequest( gen_to_be_invoked, type, parms );
                    
                    
                    
                    return 0;
                }
                // Reached for a slot 2 value that is not a Lua number but that the translator
                // accepts as GameRequestType.
                if(gen_param_count >= 2&& translator.Assignable<GameRequestType>(L, 2) && (LuaTypes.LUA_TNONE == LuaDLL.Lua.lua_type(L, 3) || translator.Assignable<System.Object>(L, 3))) 
                {
                    GameRequestType type;translator.Get(L, 2, out type);
                    System.Object[] parms = translator.GetParams<System.Object>(L, 3);
                    
                    ClientHelper.SendRequest( gen_to_be_invoked, type, parms );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached when slot 2 fits neither branch, or when nothing follows the receiver (count
            // 1).
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to UIScrollView.SendRequest!");
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SendPassportRequest(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
            
            
            
            try {
                
                
                
                    GameRequestType type;translator.Get(L, 2, out type);
                    System.Object[] paramss = translator.GetParams<System.Object>(L, 3);
                    
                    ClientHelper.SendPassportRequest( gen_to_be_invoked, type, paramss );
                    
                    
                    
                    return 0;
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
		
        
		
        
        
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_list(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    translator.Push(L, UIScrollView.list);
			    
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_panel(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.panel);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_isDragging(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                // Pushed as a Lua boolean, so Lua can test it directly in a condition.
                LuaDLL.Lua.lua_pushboolean(L, gen_to_be_invoked.isDragging);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_bounds(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                // Bounds is a struct and goes through the translator's Bounds-specific push rather
                // than the generic Push. With no setter registered, Lua can read bounds but has no
                // entry here for assigning it.
                translator.PushUnityEngineBounds(L, gen_to_be_invoked.bounds);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_canMoveHorizontally(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                // Read-only flag pushed as a Lua boolean. No setter registration exists for it.
                LuaDLL.Lua.lua_pushboolean(L, gen_to_be_invoked.canMoveHorizontally);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_canMoveVertically(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                // Vertical counterpart of canMoveHorizontally, also read-only.
                LuaDLL.Lua.lua_pushboolean(L, gen_to_be_invoked.canMoveVertically);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_shouldMoveHorizontally(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                // Read-only. Its value comes from the C# member on each read and is not cached by
                // this wrapper.
                LuaDLL.Lua.lua_pushboolean(L, gen_to_be_invoked.shouldMoveHorizontally);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_shouldMoveVertically(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                // Vertical counterpart of shouldMoveHorizontally, likewise without a setter.
                LuaDLL.Lua.lua_pushboolean(L, gen_to_be_invoked.shouldMoveVertically);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_currentMomentum(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                // Vector3 is a value type, so Lua receives a copy. sv.currentMomentum.x = 0 edits
                // only that copy, and the change reaches the scroll view only when a whole vector
                // is assigned back through the currentMomentum setter.
                translator.PushUnityEngineVector3(L, gen_to_be_invoked.currentMomentum);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_movement(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                // movement is the UIScrollView.Movement enum, as the setter's type shows, and it
                // is pushed through the generic Push.
                translator.Push(L, gen_to_be_invoked.movement);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_dragEffect(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                // dragEffect is the UIScrollView.DragEffect enum, pushed the same generic way as
                // movement.
                translator.Push(L, gen_to_be_invoked.dragEffect);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_restrictWithinPanel(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                // Boolean option. Reading it here only reports the flag and changes nothing.
                LuaDLL.Lua.lua_pushboolean(L, gen_to_be_invoked.restrictWithinPanel);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_constrainOnDrag(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                LuaDLL.Lua.lua_pushboolean(L, gen_to_be_invoked.constrainOnDrag);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_disableDragIfFits(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                LuaDLL.Lua.lua_pushboolean(L, gen_to_be_invoked.disableDragIfFits);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_smoothDragStart(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                LuaDLL.Lua.lua_pushboolean(L, gen_to_be_invoked.smoothDragStart);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_iOSDragEmulation(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                LuaDLL.Lua.lua_pushboolean(L, gen_to_be_invoked.iOSDragEmulation);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_scrollWheelFactor(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                // The float is widened to a Lua number by lua_pushnumber. Widening a float to a
                // double is exact, so a value read and written back unchanged keeps the same
                // float.
                LuaDLL.Lua.lua_pushnumber(L, gen_to_be_invoked.scrollWheelFactor);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_momentumAmount(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                // Pushed as a Lua number like scrollWheelFactor. The setter narrows it back to
                // float.
                LuaDLL.Lua.lua_pushnumber(L, gen_to_be_invoked.momentumAmount);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_dampenStrength(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                LuaDLL.Lua.lua_pushnumber(L, gen_to_be_invoked.dampenStrength);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_horizontalScrollBar(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                // Pushes the UIProgressBar held for the horizontal bar, the type the setter's cast
                // uses.
                translator.Push(L, gen_to_be_invoked.horizontalScrollBar);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_verticalScrollBar(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                // Vertical counterpart of horizontalScrollBar, with the same UIProgressBar type.
                translator.Push(L, gen_to_be_invoked.verticalScrollBar);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_showScrollBars(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                // showScrollBars is the UIScrollView.ShowCondition enum, pushed through the
                // generic Push.
                translator.Push(L, gen_to_be_invoked.showScrollBars);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_customMovement(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                // Vector2 struct pushed through its typed push. As with currentMomentum, Lua gets
                // a copy.
                translator.PushUnityEngineVector2(L, gen_to_be_invoked.customMovement);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_contentPivot(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                // contentPivot is a UIWidget.Pivot enum, a type declared on UIWidget rather than
                // on UIScrollView.
                translator.Push(L, gen_to_be_invoked.contentPivot);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_onDragStarted(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                // Pushes the current UIScrollView.OnDragNotification delegate. The other three
                // event getters follow the same shape and the same delegate type.
                translator.Push(L, gen_to_be_invoked.onDragStarted);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_onDragFinished(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.onDragFinished);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_onMomentumMove(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.onMomentumMove);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_onStoppedMoving(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.onStoppedMoving);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_mShouldMove(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                // Reads the mShouldMove member directly. Neither the ShouldMove nor the
                // _ShouldMove method is called.
                LuaDLL.Lua.lua_pushboolean(L, gen_to_be_invoked.mShouldMove);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_NeedbackPosition(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                // Plain boolean read, exposed with both a getter and a setter.
                LuaDLL.Lua.lua_pushboolean(L, gen_to_be_invoked.NeedbackPosition);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_centerOnChild(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                // Pushes the UICenterOnChild reference held by the scroll view, the type the
                // setter's cast uses.
                translator.Push(L, gen_to_be_invoked.centerOnChild);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_list(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    UIScrollView.list = (BetterList<UIScrollView>)translator.GetObject(L, 1, typeof(BetterList<UIScrollView>));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_currentMomentum(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                // Whole-vector assignment. It is the only way Lua changes currentMomentum, since
                // components edited on a pushed copy never flow back.
                UnityEngine.Vector3 gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.currentMomentum = gen_value;
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_movement(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                // Get converts slot 2 to the Movement enum. No range check is made here, so the
                // translator's conversion decides which values reach the field.
                UIScrollView.Movement gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.movement = gen_value;
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_dragEffect(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                // Same enum conversion as movement, but into UIScrollView.DragEffect.
                UIScrollView.DragEffect gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.dragEffect = gen_value;
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_restrictWithinPanel(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                
			        // lua_toboolean coerces. sv.restrictWithinPanel = 0 stores true and = nil
			        // stores false, so switching it off from Lua takes false or nil.
			        gen_to_be_invoked.restrictWithinPanel = LuaDLL.Lua.lua_toboolean(L, 2);
			    
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_constrainOnDrag(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                
			        // Same coercion as restrictWithinPanel: any value other than nil or false
			        // stores true.
			        gen_to_be_invoked.constrainOnDrag = LuaDLL.Lua.lua_toboolean(L, 2);
			    
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_disableDragIfFits(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                
			        // Boolean coercion again. For example, assigning the string "no" stores true,
			        // because strings are truthy in Lua.
			        gen_to_be_invoked.disableDragIfFits = LuaDLL.Lua.lua_toboolean(L, 2);
			    
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_smoothDragStart(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                
			        // Stores the flag by Lua truth rules. An omitted value reads as nil, which
			        // stores false.
			        gen_to_be_invoked.smoothDragStart = LuaDLL.Lua.lua_toboolean(L, 2);
			    
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_iOSDragEmulation(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                
			        // Same boolean conversion as the other flag setters.
			        gen_to_be_invoked.iOSDragEmulation = LuaDLL.Lua.lua_toboolean(L, 2);
			    
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_scrollWheelFactor(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                
			        // lua_tonumber gives 0 for a value that is neither a number nor a numeric
			        // string. Assigning "fast" therefore sets the factor to 0, while "2" sets 2.
			        // The double is narrowed to float.
			        gen_to_be_invoked.scrollWheelFactor = (float)LuaDLL.Lua.lua_tonumber(L, 2);
			    
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_momentumAmount(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                
			        // Narrowed from a Lua double to float. For example, 0.35 is stored as the
			        // nearest float, about 0.349999994.
			        gen_to_be_invoked.momentumAmount = (float)LuaDLL.Lua.lua_tonumber(L, 2);
			    
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_dampenStrength(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                
			        // Same number handling as momentumAmount. A non-numeric value stores 0.
			        gen_to_be_invoked.dampenStrength = (float)LuaDLL.Lua.lua_tonumber(L, 2);
			    
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_horizontalScrollBar(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                
			        // GetObject converts slot 2 toward UIProgressBar, and the explicit cast then
			        // requires that type. An exception from either step becomes a Lua error
			        // through the catch.
			        gen_to_be_invoked.horizontalScrollBar = (UIProgressBar)translator.GetObject(L, 2, typeof(UIProgressBar));
			    
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_verticalScrollBar(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                
			        // Same conversion as the horizontal bar setter, stored on the vertical bar.
			        gen_to_be_invoked.verticalScrollBar = (UIProgressBar)translator.GetObject(L, 2, typeof(UIProgressBar));
			    
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_showScrollBars(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                // Get converts slot 2 to UIScrollView.ShowCondition before assignment.
                UIScrollView.ShowCondition gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.showScrollBars = gen_value;
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_customMovement(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                // Whole Vector2 assignment, the way to change customMovement from Lua after
                // editing a copy.
                UnityEngine.Vector2 gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.customMovement = gen_value;
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_contentPivot(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                // Converts slot 2 to UIWidget.Pivot. The pivot enum belongs to UIWidget, not to
                // UIScrollView.
                UIWidget.Pivot gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.contentPivot = gen_value;
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_onDragStarted(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                
				// Plain assignment replaces the delegate outright. If C# code had added two
				// handlers with +=, only the delegate built from the Lua value remains after
				// sv.onDragStarted = f.
				gen_to_be_invoked.onDragStarted = translator.GetDelegate<UIScrollView.OnDragNotification>(L, 2);
				
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_onDragFinished(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                
				// Same replacing assignment as onDragStarted. Handlers attached earlier to
				// onDragFinished are dropped.
				gen_to_be_invoked.onDragFinished = translator.GetDelegate<UIScrollView.OnDragNotification>(L, 2);
				
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_onMomentumMove(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                
				// GetDelegate builds an OnDragNotification from slot 2, and the assignment
				// replaces any existing onMomentumMove handlers.
				gen_to_be_invoked.onMomentumMove = translator.GetDelegate<UIScrollView.OnDragNotification>(L, 2);
				
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_onStoppedMoving(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                
				// Same delegate conversion and replacement, applied to onStoppedMoving.
				gen_to_be_invoked.onStoppedMoving = translator.GetDelegate<UIScrollView.OnDragNotification>(L, 2);
				
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_mShouldMove(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                
			        // Writes the member directly by Lua truth rules, without calling ShouldMove or
			        // _ShouldMove.
			        gen_to_be_invoked.mShouldMove = LuaDLL.Lua.lua_toboolean(L, 2);
			    
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_NeedbackPosition(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                
			        // Boolean assignment with lua_toboolean coercion, so 0 stores true.
			        gen_to_be_invoked.NeedbackPosition = LuaDLL.Lua.lua_toboolean(L, 2);
			    
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_centerOnChild(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                UIScrollView gen_to_be_invoked = (UIScrollView)translator.FastGetCSObj(L, 1);
                
			        // GetObject converts slot 2 toward UICenterOnChild, and the cast requires that
			        // type before the reference is stored.
			        gen_to_be_invoked.centerOnChild = (UICenterOnChild)translator.GetObject(L, 2, typeof(UICenterOnChild));
			    
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
