/*
 * Events are read from per-map-type CSV tables; each one holds a list of actions and runs them in
 * order when triggered. Generate chooses the table from the map logic type and reads the event's
 * Type column. It then creates, by reflection, the GameBase class named after that EventType
 * value. Finally it fills in the level, id and type and lets the subclass load its own data.
 * SimpleEvent registers with the level's SimpleEventHost under its own runtime type and runs its
 * stored actions when notified.
 */
using System;
using UnityEngine;
using Gameplay;

namespace GameBase
{
    public class Event 
    {
        private SwitchRegistry mLevel;
        public int mEventId;   //事件ID
        public EventType mEventType;
        protected Action[] mActions;    //此事件对应的动作栈

        public Event()
            : base()
        {
        }

        protected SwitchRegistry GameLevel
        {
            get
            {
                return mLevel;
            }
        }

        public static Event Generate(SwitchRegistry level, MapLogicType logicType, int eventId)
        {
            // Negative ids, and map logic types that have no event table, give null.
            if (eventId < 0)
            { return null; }
            CSVTable t = null;
            if (logicType == MapLogicType.Defense)
            {
                t = CSVTableBundle.Load("GamePlay/DefenceMap/DefenceMapEvent.csv");
            }
            else if (logicType == MapLogicType.SimulatedDefense)
            {
                t = CSVTableBundle.Load("GamePlay/SimulatedModeEvent.csv");
            }
            else if (logicType == MapLogicType.Outland)
            {
                t = CSVTableBundle.Load("GamePlay/OutlandMapEvent.csv");
            }
            else
            {
                return null;
            }
            int etype = CastUtil.ParseInt(t[eventId]["Type"]);
            // Only Type values 1 to 10 are accepted; anything else gives null. The EventType name
            // must match a class in the GameBase namespace, because Type.GetType looks the class
            // up by that full name.
            if (etype <= 0 || etype >= 11)
            {
                return null;
            }
            EventType type = (EventType)etype;
            string eClassName = "GameBase." + type.ToString();
            Event temp = (Event)Activator.CreateInstance(System.Type.GetType(eClassName));

            if (temp != null)
            {
                temp.mLevel = level;
                temp.mEventId = eventId;
                temp.mEventType = type;
                temp.LoadStaticData(t);
            }

            return temp;
        }

        /// <summary>
        /// Runs the stored actions in array order and skips null entries. Nothing runs while
        /// mActions is null, which it stays until a subclass such as SimpleEvent sets it in
        /// Register.
        /// </summary>
        protected void Triger()
        {
            if (mActions != null)
            {
                foreach (Action action in mActions)
                {
                    if (action != null)
                    {
                        action.Do();
                    }
                }
            }
        }

        public virtual void LoadStaticData(CSVTable eventT)
        {

        }

        public virtual void Register(Action[] actions)
        {

        }

    }

    public class SimpleEvent : Event
    {
        public SimpleEvent()
            : base()
        { }

        public override void Register(Action[] actions)
        {
            // The host is keyed by this.GetType(), so each subclass registers under its own type
            // rather than SimpleEvent. Notify always returns true after running the actions.
            GameLevel.GetCurLevel().SimpleEventHost.RegistSimpleEvent(this.GetType(), new SimpleEventHost.SimpleEventNotify(Notify));
            mActions = actions;
        }
        protected virtual bool Notify(params object[] param)
        {
            Triger();
            return true;
        }
    }
}
