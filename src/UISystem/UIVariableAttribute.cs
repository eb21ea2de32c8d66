/*
 * Marks fields with two UI settings, IsCanNull (false by default) and Tip (empty by default), both
 * settable as named arguments; the attribute may be applied to a field more than once and is not
 * inherited.
 */
using System;

namespace UISystem
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true, Inherited = false)]  
    public class UIVariableAttribute : Attribute
    {
        private bool mIsCanNull = false;
        private string mTip = string.Empty;

        public UIVariableAttribute()
        {
            
        }

        public bool IsCanNull
        {
            get
            {
                return mIsCanNull;
            }
            set
            {
                mIsCanNull = value;
            }
        }

        public string Tip
        {
            get
            {
                return mTip;
            }
            set
            {
                mTip = value;
            }
        }
    }
}
