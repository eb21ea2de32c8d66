/*
 * Identifies a level by type and scene name. Equality and hashing use only Name, so two values
 * with the same name but different types compare equal. InvalidLevel, with an empty name and type
 * UnKnow, is the sentinel that callers compare against.
 */
namespace GameBase
{
    using System;
    using UnityEngine;

    public struct LevelInfo
    {
        public LevelType Type;
        public string Name;
        public LevelInfo(LevelType type, string name)
        {
            this.Type = type;
            this.Name = name;
        }

        public static readonly LevelInfo InvalidLevel;
        /// <summary>
        /// BigMap and VostokBigMap are the types that LevelLoader loads through
        /// Application.LoadLevel.
        /// </summary>
        public bool IsSyncLevel()
        {
            return ((this.Type == LevelType.BigMap) || (this.Type == LevelType.VostokBigMap));
        }

        public override bool Equals(object obj)
        {
            return (((obj is LevelInfo) && (this == ((LevelInfo) obj))) || base.Equals(obj));
        }

        public bool Equals(LevelInfo obj)
        {
            return (this == obj);
        }

        public override int GetHashCode()
        {
            return this.Name.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("[Type:{0},Name:{1}]", this.Type, this.Name);
        }

        public static bool operator ==(LevelInfo a, LevelInfo b)
        {
            return (a.Name == b.Name);
        }

        public static bool operator !=(LevelInfo a, LevelInfo b)
        {
            return !(a == b);
        }

        static LevelInfo()
        {
            InvalidLevel = new LevelInfo(LevelType.UnKnow, string.Empty);
        }
    }
}
