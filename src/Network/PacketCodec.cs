/*
 * Serializes packets by reflection. Encode first sizes the buffer with Measure and then lets Write
 * walk the same type tree into RPCStreamMaker. Decode and Read walk that tree back from
 * RPCStreamParser, creating nested sections, arrays and lists as they go. Fields gives each type's
 * public instance fields in one cached order, so writer and reader agree. Measure and Write must
 * treat every type the same way, or the buffer size and the bytes written differ. Reset copies the
 * field values of a newly constructed instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Util;

namespace Network
{
    /// <summary>
    /// Turns a packet into bytes and back through RPCStreamMaker and RPCStreamParser: its public
    /// fields in declaration order, nested sections field by field, strings with their ushort length,
    /// and arrays and lists as a ushort count followed by the elements.
    /// </summary>
    public static class PacketCodec
    {
        /// <summary>
        /// Filled on the first use of each type, nested section types included.
        /// </summary>
        private static Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        public static byte[] Encode(object packet)
        {
            // Measure gives the exact byte count, e.g. an int field plus the string "ab" gives 4 +
            // (2 + 2) = 8 bytes.
            byte[] data = new byte[Measure(packet.GetType(), packet)];
            RPCStreamMaker maker = new RPCStreamMaker(data);
            Write(maker, packet.GetType(), packet);
            return data;
        }

        /// <summary>
        /// Fills the packet's fields from the bytes Encode made.
        /// </summary>
        public static void Decode(object packet, byte[] data)
        {
            RPCStreamParser parser = new RPCStreamParser(data, 0, data.Length);
            foreach (FieldInfo field in Fields(packet.GetType()))
            {
                // Fields are read in the same order Write wrote them.
                field.SetValue(packet, Read(parser, field.FieldType));
            }
        }

        /// <summary>
        /// Puts every field back to what a new packet holds.
        /// </summary>
        public static void Reset(object packet)
        {
            // Needs a public parameterless constructor; reference fields end up pointing at the
            // objects the new instance created.
            object fresh = Activator.CreateInstance(packet.GetType());
            foreach (FieldInfo field in Fields(packet.GetType()))
            {
                field.SetValue(packet, field.GetValue(fresh));
            }
        }

        private static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] fields;
            if (!fieldCache.TryGetValue(type, out fields))
            {
                // Sorted by MetadataToken because GetFields returns fields in no guaranteed order.
                fields = type.GetFields(BindingFlags.Public | BindingFlags.Instance).OrderBy(f => f.MetadataToken).ToArray();
                fieldCache[type] = fields;
            }
            return fields;
        }

        private static bool IsSimple(Type type)
        {
            // Vector3 and Quaternion are passed to the maker and parser whole, like primitives.
            return type.IsPrimitive || type == typeof(UnityEngine.Vector3) || type == typeof(UnityEngine.Quaternion);
        }

        private static Type ElementType(Type type)
        {
            // Only arrays and List<T> count as collections; any other type is handled as a section
            // of fields.
            if (type.IsArray)
            {
                return type.GetElementType();
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return type.GetGenericArguments()[0];
            }
            return null;
        }

        private static int Measure(Type type, object value)
        {
            // An enum takes the size of its underlying type, e.g. 1 byte for a byte enum.
            if (type.IsEnum)
            {
                type = Enum.GetUnderlyingType(type);
            }
            if (type == typeof(bool))
            {
                // Bool is checked before the primitive case because Marshal.SizeOf reports 4 for
                // bool.
                return 1;
            }
            if (type == typeof(UnityEngine.Vector3))
            {
                // Three floats for Vector3 and four for Quaternion.
                return 12;
            }
            if (type == typeof(UnityEngine.Quaternion))
            {
                return 16;
            }
            if (type.IsPrimitive)
            {
                // E.g. 2 for ushort, 4 for int and float, 8 for long.
                return System.Runtime.InteropServices.Marshal.SizeOf(type);
            }
            if (type == typeof(string))
            {
                // The length prefix counts UTF-8 bytes, so "é" takes 2 + 2 = 4; null is measured
                // as empty, as Write sends it.
                return 2 + Encoding.UTF8.GetByteCount((string)value ?? string.Empty);
            }
            Type element = ElementType(type);
            if (element != null)
            {
                // The ushort count is always present, e.g. int[] {1, 2, 3} takes 2 + 3 × 4 = 14
                // bytes and null takes 2.
                int size = 2;
                if (value != null)
                {
                    foreach (object item in (IEnumerable)value)
                    {
                        size += Measure(element, item);
                    }
                }
                return size;
            }
            if (value == null)
            {
                // A null section is measured as a default instance, matching what Write sends for
                // it.
                value = Activator.CreateInstance(type);
            }
            int total = 0;
            foreach (FieldInfo field in Fields(type))
            {
                total += Measure(field.FieldType, field.GetValue(value));
            }
            return total;
        }

        private static void Write(RPCStreamMaker maker, Type type, object value)
        {
            if (type.IsEnum)
            {
                Type underlying = Enum.GetUnderlyingType(type);
                // The value is converted so that the maker gets the underlying integer, not the
                // enum.
                maker.In(underlying, Convert.ChangeType(value, underlying));
                return;
            }
            if (IsSimple(type))
            {
                maker.In(type, value);
                return;
            }
            if (type == typeof(string))
            {
                // Null is sent as empty, so Decode gives "" where the sender had null.
                maker.In((string)value ?? string.Empty);
                return;
            }
            Type element = ElementType(type);
            if (element != null)
            {
                ICollection items = (ICollection)value;
                // A null collection is sent as count 0, so it decodes as an empty one.
                maker.In((ushort)(items == null ? 0 : items.Count));
                if (items != null)
                {
                    foreach (object item in items)
                    {
                        Write(maker, element, item);
                    }
                }
                return;
            }
            if (value == null)
            {
                // A null section still writes every field, from a default instance, to keep the
                // layout fixed.
                value = Activator.CreateInstance(type);
            }
            foreach (FieldInfo field in Fields(type))
            {
                Write(maker, field.FieldType, field.GetValue(value));
            }
        }

        private static object Read(RPCStreamParser parser, Type type)
        {
            object value;
            if (type.IsEnum)
            {
                // The underlying integer is read first and then turned back into the enum type.
                parser.Out(Enum.GetUnderlyingType(type), out value);
                return Enum.ToObject(type, value);
            }
            if (IsSimple(type))
            {
                parser.Out(type, out value);
                return value;
            }
            if (type == typeof(string))
            {
                string text;
                parser.Out(out text);
                return text;
            }
            Type element = ElementType(type);
            if (element != null)
            {
                ushort count;
                parser.Out(out count);
                // A typed array is built first; a List<T> is then filled from it.
                Array array = Array.CreateInstance(element, count);
                for (int i = 0; i < count; i++)
                {
                    array.SetValue(Read(parser, element), i);
                }
                if (type.IsArray)
                {
                    return array;
                }
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in array)
                {
                    list.Add(item);
                }
                return list;
            }
            // Sections need a parameterless constructor; their fields are read in Fields order,
            // recursively.
            value = Activator.CreateInstance(type);
            foreach (FieldInfo field in Fields(type))
            {
                field.SetValue(value, Read(parser, field.FieldType));
            }
            return value;
        }
    }
}
