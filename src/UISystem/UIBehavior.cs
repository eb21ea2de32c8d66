/*
 * A window component that, once Init runs, gathers the panels, colliders and renderers under its
 * prefab, offsets the panel depths by the window's Depth, moves the tree to the UI layer and hides
 * it. It also keeps three message-handler tables, each keyed by an integer group and built only
 * when first needed: handlers with no argument, with one int, and with one GameObject. The
 * Register methods add a handler together with the trigger it waits for. The MessageRespond
 * methods unpack an object array, look up the group and call each handler whose trigger matches or
 * is Normal. OnLocalize reuses the no-argument table under the reserved key -1.
 */
using UnityEngine;
using System.Collections.Generic;
using UISystem;
/*****************************************************************
********
 * Description  :  UIBehavior挂接在每一个窗口预制件上，一个窗口预制件视为一个UIBehavirou必需挂接在预制件根目录上
* *****************************************************************
*********/
namespace UISystem
{
    public class UIBehavior : MonoBehaviour, ObNPMemberBase
    {
        //窗体层级
        public int Depth;
        [UIVariableAttribute(IsCanNull=true)]
        public GameObject ShowTrigerObj;
        [UIVariableAttribute(IsCanNull=true)]
        public GameObject HideTrigerObj;
        /// <summary>
        /// Group keys used by this class itself; OnLocalize is -1 and is looked up in the
        /// no-argument table, so handlers registered with this enum value run when OnLocalize is
        /// called.
        /// </summary>
        public enum NormalGroupKey
        {
            OnLocalize = -1,
        }
        /// <summary>
        /// 两个窗口重叠， 只能点击上面的窗口， 不可以穿透到下层窗口。  优先级比Depth高
        /// </summary>
        public int WindowGroup = 0;
        /// <summary>
        /// 隐藏delayTime s后隐藏
        /// </summary>
        public float HideDelayTime;
        /// <summary>
        /// BlockFocus： 屏蔽鼠标对于3D界面的focus检测事件
        /// </summary>
        public bool BlockFocus;
        public bool is3D;

        /// <summary>
        /// Pairs a child collider with a flag; Init creates each item with Enable left false, and
        /// nothing in this class sets it.
        /// </summary>
        public class _ColliderItem
        {
            public bool Enable;
            public Collider Collider;
        }

        /// <summary>
        /// Filled by Init from the child components; the property below returns this same list
        /// object, so callers that change it change the window's own collection.
        /// </summary>
        private List<UIPanel> _panelList = new List<UIPanel>();
        private List<_ColliderItem> _colliderList = new List<_ColliderItem>();
        private List<Renderer> _rendererList = new List<Renderer>();

        public List<UIPanel> PanelList
        { get { return _panelList; } }

        public List<_ColliderItem> ColliderList
        { get { return _colliderList; } }

        public List<Renderer> RendererList
        { get { return _rendererList; } }

        /// <summary>
        /// Must run before the lists are read. The parameterless GetComponentsInChildren skips
        /// inactive objects, so children that are inactive at this moment are not collected.
        /// </summary>
        public void Init()
        {
            _panelList.AddRange(this.gameObject.GetComponentsInChildren<UIPanel>());
            foreach (var c in this.gameObject.GetComponentsInChildren<Collider>())
            {
                _colliderList.Add(new _ColliderItem() { Collider = c });
            }
            _rendererList.AddRange(this.gameObject.GetComponentsInChildren<Renderer>());
            foreach (UIPanel item in _panelList)
            {
                // Puts each panel of this window into its own band of 1000. With Depth 3, a panel
                // at depth 5 becomes 3005, so windows with a higher Depth sort above lower ones as
                // long as local panel depths stay between 0 and 999.
                item.depth = Depth * 1000 + item.depth;
            }
            EngineUtil.ChangeLayer(this.gameObject, LayerDefine.UI);
            // Deactivated last, after the layer change, so the window starts hidden.
            gameObject.SetActive(false);
        }

        public void OnLocalize()
        {
            // If nothing has ever been registered the table was never created, so there is nothing
            // to call.
            if (_messageHandler_Normal != null)
            {
                int normalGroupKey = (int)NormalGroupKey.OnLocalize;
                if (_messageHandler_Normal.ContainsKey(normalGroupKey))
                {
                    foreach (var item in _messageHandler_Normal[normalGroupKey])
                    {
                        // Every handler in this group runs whatever trigger it was registered
                        // with, unlike MessageRespond, which filters by trigger.
                        item.Second.Invoke();
                    }
                }
            }
        }

        #region 消息系统
        /// <summary>
        /// Small mutable pair used as the entry type of each handler table: First holds the trigger
        /// and Second the delegate.
        /// </summary>
        public class Tuple2<T1, T2>
        {
            public Tuple2(T1 first, T2 second)
            {
                this.First = first;
                this.Second = second;
            }

            public T1 First;
            public T2 Second;
        }

        //处理无参数的消息
        private Dictionary<int, List<Tuple2<UIMessageTriger.Trigger, UIMessageDelegate>>> _messageHandler_Normal;

        /// <summary>
        /// Creates the table on first use and an empty list for a new key. The returned list is the
        /// stored one, so adding to it registers the handler.
        /// </summary>
        private List<Tuple2<UIMessageTriger.Trigger, UIMessageDelegate>> GetMessageHandlerList_Normal(int groupKey)
        {
            if (_messageHandler_Normal == null)
            {
                _messageHandler_Normal = new Dictionary<int, List<Tuple2<UIMessageTriger.Trigger, UIMessageDelegate>>>();
            }
            if (!_messageHandler_Normal.ContainsKey(groupKey))
            {
                List<Tuple2<UIMessageTriger.Trigger, UIMessageDelegate>> messageHandlerList = new List<Tuple2<UIMessageTriger.Trigger, UIMessageDelegate>>();
                _messageHandler_Normal.Add(groupKey, messageHandlerList);
                return messageHandlerList;
            }
            return _messageHandler_Normal[groupKey];
        }

        /// <summary>
        /// Ignores null keys, null delegates and keys that are not enums. The key is then unboxed
        /// to int, which succeeds only for enums whose underlying type is int; an enum based on
        /// another type throws InvalidCastException. The default trigger, Normal, makes the handler
        /// answer any trigger.
        /// </summary>
        public void RegisterMessage(object groupKey, UIMessageDelegate md, UIMessageTriger.Trigger triger = UIMessageTriger.Trigger.Normal)
        {
            if (groupKey == null)
            {
                return;
            }
            if (md == null)
            {
                return;
            }
            if (!groupKey.GetType().IsEnum)
                return;
            Tuple2<UIMessageTriger.Trigger, UIMessageDelegate> tuple = new Tuple2<UIMessageTriger.Trigger, UIMessageDelegate>(triger, md);
            var list = GetMessageHandlerList_Normal((int)groupKey);
            if (list.IndexOf(tuple) == -1)
            {
                list.Add(tuple);
            }
        }

        //处理一个整型参数的消息
        private Dictionary<int, List<Tuple2<UIMessageTriger.Trigger, UIMessageDelegateOneParam>>> _messageHandler_OneParam;
        private List<Tuple2<UIMessageTriger.Trigger, UIMessageDelegateOneParam>> GetMessageHandlerList_OneParam(int groupKey)
        {
            if (_messageHandler_OneParam == null)
            {
                _messageHandler_OneParam = new Dictionary<int, List<Tuple2<UIMessageTriger.Trigger, UIMessageDelegateOneParam>>>();
            }
            if (!_messageHandler_OneParam.ContainsKey(groupKey))
            {
                List<Tuple2<UIMessageTriger.Trigger, UIMessageDelegateOneParam>> messageHandlerList = new List<Tuple2<UIMessageTriger.Trigger, UIMessageDelegateOneParam>>();
                _messageHandler_OneParam.Add(groupKey, messageHandlerList);
                return messageHandlerList;
            }
            return _messageHandler_OneParam[groupKey];
        }

        /// <summary>
        /// Same as RegisterMessage, but for one-int handlers and without the enum check. The key
        /// may be a boxed int or an int-based enum; any other boxed type makes the cast throw.
        /// </summary>
        public void RegisterMessageOneMessage(object groupKey, UIMessageDelegateOneParam md, UIMessageTriger.Trigger triger = UIMessageTriger.Trigger.Normal)
        {
            if (groupKey == null)
            {
                return;
            }
            if (md == null)
            {
                return;
            }
            Tuple2<UIMessageTriger.Trigger, UIMessageDelegateOneParam> tuple = new Tuple2<UIMessageTriger.Trigger, UIMessageDelegateOneParam>(triger, md);
            var list = GetMessageHandlerList_OneParam((int)groupKey);
            if (list.IndexOf(tuple) == -1)
            {
                list.Add(tuple);
            }
        }


        //带GameObject参数的消息
        private Dictionary<int, List<Tuple2<UIMessageTriger.Trigger, UIMessageDelegateGOParam>>> _messageHandler_GOParam;
        /// <summary>
        /// Builds the GameObject-argument table on demand, by the same rules as
        /// GetMessageHandlerList_Normal.
        /// </summary>
        private List<Tuple2<UIMessageTriger.Trigger, UIMessageDelegateGOParam>> GetMessageHandlerList_GOParam(int groupKey)
        {
            if (_messageHandler_GOParam == null)
            {
                _messageHandler_GOParam = new Dictionary<int, List<Tuple2<UIMessageTriger.Trigger, UIMessageDelegateGOParam>>>();
            }
            if (!_messageHandler_GOParam.ContainsKey(groupKey))
            {
                List<Tuple2<UIMessageTriger.Trigger, UIMessageDelegateGOParam>> messageHandlerList = new List<Tuple2<UIMessageTriger.Trigger, UIMessageDelegateGOParam>>();
                _messageHandler_GOParam.Add(groupKey, messageHandlerList);
                return messageHandlerList;
            }
            return _messageHandler_GOParam[groupKey];
        }


        /// <summary>
        /// Registers GameObject-argument handlers with the same null checks and cast rules as
        /// RegisterMessageOneMessage.
        /// </summary>
        public void RegisterMessageObjMessage(object groupKey, UIMessageDelegateGOParam md, UIMessageTriger.Trigger triger = UIMessageTriger.Trigger.Normal)
        {
            if (groupKey == null)
            {
                return;
            }
            if (md == null)
            {
                return;
            }
            Tuple2<UIMessageTriger.Trigger, UIMessageDelegateGOParam> tuple = new Tuple2<UIMessageTriger.Trigger, UIMessageDelegateGOParam>(triger, md);
            var list = GetMessageHandlerList_GOParam((int)groupKey);
            if (list.IndexOf(tuple) == -1)
            {
                list.Add(tuple);
            }
        }
        #endregion

        /// <summary>
        /// Expects lst[0] to be the triggering GameObject, lst[1] the boxed int group key and
        /// lst[2] the trigger boxed as int. A shorter array or other types throws before any
        /// handler runs.
        /// </summary>
        public void MessageRespond(object[] lst)
        {
            var goTrigerObj = lst[0] as GameObject;
            var groupKey = (int)lst[1];
            var triger = (UIMessageTriger.Trigger)(int)lst[2];
            // When lst[0] is null or not a GameObject, no handler is called.
            if (goTrigerObj != null)
            {
                if (_messageHandler_Normal != null)
                {
                    if (_messageHandler_Normal.ContainsKey(groupKey))
                    {
                        foreach (var md in _messageHandler_Normal[groupKey])
                        {
                            // For example, a handler registered with Normal runs for every trigger
                            // value, while one registered with another trigger runs only when
                            // lst[2] equals that trigger.
                            if (md.First == triger || md.First == UIMessageTriger.Trigger.Normal)
                                md.Second();
                        }
                    }
                }
            }
        }

        public void MessageRespondOneParam(object[] lst)
        {
            var goTrigerObj = lst[0] as GameObject;
            //只处理整数的
            var groupKey = (int)lst[1];
            var triger = (UIMessageTriger.Trigger)(int)lst[2];
            // The argument must be a boxed int in lst[3]; it is passed unchanged to every matching
            // handler.
            var param1 = (int)lst[3];
            if (goTrigerObj != null)
            {
                if (_messageHandler_OneParam != null)
                {
                    if (_messageHandler_OneParam.ContainsKey(groupKey))
                    {
                        foreach (var md in _messageHandler_OneParam[groupKey])
                        {
                            if (md.First == triger || md.First == UIMessageTriger.Trigger.Normal)
                                md.Second(param1);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same array layout as MessageRespondOneParam, except that lst[3] is read as a GameObject.
        /// </summary>
        public void MessageRespondObjParam(object[] lst)
        {
            var goTrigerObj = lst[0] as GameObject;
            //只处理整数的
            var groupKey = (int)lst[1];
            var triger = (UIMessageTriger.Trigger)(int)lst[2];
            // Uses as rather than a cast, so a null or non-GameObject lst[3] reaches the handlers
            // as null instead of throwing.
            var param1 = lst[3] as GameObject;
            if (goTrigerObj != null)
            {
                if (_messageHandler_GOParam != null)
                {
                    if (_messageHandler_GOParam.ContainsKey(groupKey))
                    {
                        foreach (var md in _messageHandler_GOParam[groupKey])
                        {
                            if (md.First == triger || md.First == UIMessageTriger.Trigger.Normal)
                                md.Second(param1);
                        }
                    }
                }
            }
        }
    }
}
