/*
 * Writes primitives, strings and Unity vectors into a caller-supplied byte window and reads them
 * back in the same sequence. RPCStreamMaker keeps a write index relative to beginOffset, and once
 * the body length is known FillHead can write a packet head over the start of the window.
 * RPCStreamParser walks a buffer with its own index and mirrors each In overload with an Out. Both
 * drop any operation that would run past dataLength without raising an error: the index stays put,
 * and a parser's out value keeps its zero or null default. Integer byte order in both follows
 * TypeConvert.IsNetSerLittle.
 */
using System;
using System.Text;

namespace Util
{
    //RPC流封装类，字节序由TypeConvert.IsNetSerLittle()决定
    public class RPCStreamMaker
    {
        //指向数据的缓冲区区域
        private byte[] data;
        //缓冲区偏移量
        private int beginOffset;
        //读取数据长度限制
        private int dataLength;
        //已读取的索引
        private int curIndex;

        //构造空数据，初始化数据缓冲区(缓冲区空间需要自己准备好)
        public RPCStreamMaker(byte[] stream)
        {
            data = stream;
            beginOffset = 0;
            // The window covers the whole array, so data can be written from index 0 to
            // data.Length - 1.
            dataLength = data.Length;
            curIndex = 0;
        }

        //构造空数据，初始化数据缓冲区(缓冲区空间需要自己准备好)，指定的缓冲区从offset偏移开始，写入长度为length的数据
        public RPCStreamMaker(byte[] stream, int offset, int length)
        {
            data = stream;
            beginOffset = offset;
            // length counts from offset, so the last byte this maker can write is stream[offset +
            // length - 1]; the caller must keep offset + length within the array.
            dataLength = length;
            curIndex = 0;
        }

        //初始化重置数据
        public void ClearData()
        {
            // Only the write index is reset. Old bytes stay in the buffer until later writes
            // overwrite them, so ToString and FillHead see just the new content.
            curIndex = 0;
        }

        //获取当前封装RPC数据的字节数组
        public byte[] getByteStream()
        {
            // Returns the whole backing array, including bytes outside the window; callers pair it
            // with GetOffset and GetCurLength to find the written part.
            return data;
        }

        //获取开始的偏移量
        public int GetOffset()
        {
            return beginOffset;
        }

        //获取偏移量相对应的最大长度
        public int GetMaxLength()
        {
            return dataLength;
        }

        //返回当前已写入的字节数
        public int GetCurLength()
        {
            return curIndex;
        }

        //转换为可读字符串
        public override string ToString()
        {
            if (data == null)
                return string.Empty;
            // Encodes only the written bytes of the window; the parser's string constructor can
            // decode this back into a fresh buffer read from index 0.
            return Convert.ToBase64String(data, beginOffset, curIndex);
        }

        //实际内容部分长度已知时回写包头
        public void FillHead(int p)
        {
            // Overwrites the first PacketHeadSize bytes of the window with the head built from p
            // and the current written length. Those bytes must already be reserved by earlier
            // writes, and this call belongs after the body is complete.
            Array.Copy(TypeConvert.MakeHead(p, GetCurLength()), 0, data, beginOffset, Network.Constant.PacketHeadSize);
        }

        //设置参数
        //切记：stream操作只能操作过在构造时的数据缓冲区长度以内数据，否则将丢弃操作！！！！

        #region
        //封装一个signed char；范围在-128--127
        public RPCStreamMaker In(sbyte param)
        {
            // Every writer returns this even when it drops a write, so chained calls keep going
            // and only GetCurLength shows what was stored.
            if (data == null)
                return this;
            if (curIndex >= dataLength)
                return this;
            // Masking keeps the two's-complement bit pattern, so -1 is stored as 255.
            data[beginOffset + curIndex] = (byte)(param & 0xff);
            curIndex += sizeof(sbyte);
            return this;
        }

        //封装一个unsigned char；范围在0--255
        public RPCStreamMaker In(byte param)
        {
            // The cast keeps the bit pattern, so 200 travels as byte 200 through the sbyte path.
            return In((sbyte)param);
        }

        //封装一个short；范围在-32,768--32,767
        public RPCStreamMaker In(short param)
        {
            if (data == null)
                return this;
            int size = sizeof(short);
            // The value fits only when curIndex + size <= dataLength. With dataLength 10, a short
            // at index 8 is written and ends at 10, while one at index 9 is dropped.
            if (curIndex + size - 1 >= dataLength)
                return this;
            if (!TypeConvert.IsNetSerLittle())
            {
                // Writing from the last byte back stores the most significant byte first: 0x1234
                // becomes 12 34.
                for (int i = size - 1; i >= 0; --i)
                {
                    data[beginOffset + curIndex + i] = (byte)(param & 0xff);
                    param >>= 8;
                }
            }
            else
            {
                // Here the low byte comes first, so 0x1234 becomes 34 12.
                for (int i = 0; i < size; ++i)
                {
                    data[beginOffset + curIndex + i] = (byte)(param & 0xff);
                    param >>= 8;
                }
            }
            curIndex += size;
            return this;
        }

        //封装一个unsigned short；unsigned——范围在0--65,535
        public RPCStreamMaker In(ushort param)
        {
            // Same bit pattern as the signed form, so 65535 is written as FF FF.
            return In((short)param);
        }

        //封装一个int；范围在-2,147,483,648--2,147,483,647
        public RPCStreamMaker In(int param)
        {
            if (data == null)
                return this;
            int size = sizeof(int);
            // An int needs four free bytes; starting at curIndex 6 of a 10-byte window, it ends
            // exactly at 10.
            if (curIndex + size - 1 >= dataLength)
                return this;
            if (!TypeConvert.IsNetSerLittle())
            {
                for (int i = size - 1; i >= 0; --i)
                {
                    data[beginOffset + curIndex + i] = (byte)(param & 0xff);
                    // The arithmetic shift on a negative value fills with ones, which does not
                    // matter because only the low byte of each step is stored.
                    param >>= 8;
                }
            }
            else
            {
                for (int i = 0; i < size; ++i)
                {
                    data[beginOffset + curIndex + i] = (byte)(param & 0xff);
                    param >>= 8;
                }
            }
            curIndex += size;
            return this;
        }

        //封装一个unsigned int；范围在0--4,294,967,295
        public RPCStreamMaker In(uint param)
        {
            // Reinterprets the bits, so values above int.MaxValue round-trip through the parser's
            // uint overload.
            return In((int) param);
        }

        //封装一个long；范围在-9,223,372,036,854,775,808--9,223,372,036,854,775,807
        public RPCStreamMaker In(long param)
        {
            if (data == null)
                return this;
            int size = sizeof(long);
            // Eight free bytes are needed; the byte-order branches below work as for int.
            if (curIndex + size - 1 >= dataLength)
                return this;
            if (!TypeConvert.IsNetSerLittle())
            {
                for (int i = size - 1; i >= 0; --i)
                {
                    data[beginOffset + curIndex + i] = (byte)(param & 0xff);
                    param >>= 8;
                }
            }
            else
            {
                for (int i = 0; i < size; ++i)
                {
                    data[beginOffset + curIndex + i] = (byte)(param & 0xff);
                    param >>= 8;
                }
            }
            curIndex += size;
            return this;
        }

        //封装一个unsigned long；范围在0--18,446,744,073,709,551,615
        public RPCStreamMaker In(ulong param)
        {
            return In((long) param);
        }

        //封装一个string
        public RPCStreamMaker In(string param, int desSize)
        {
            if (data == null)
                return this;
            int size = desSize;
            // The whole fixed field of desSize bytes must fit, otherwise nothing is written.
            if (curIndex + size - 1 >= dataLength)
                return this;
            if (param != null)
            {
                // desSize counts bytes, not characters. Encoded bytes past desSize are cut off,
                // and when the text fills the field exactly, no zero byte ends it.
                byte[] temp = Encoding.UTF8.GetBytes(param);
                int i = 0;
                for (; i < size && i < temp.Length; ++i)
                {
                    data[beginOffset + curIndex + i] = temp[i];
                }
                // Pads the rest of the field with zeros: "abc" in a 5-byte field becomes 61 62 63
                // 00 00.
                for (; i < size; ++i)
                {
                    data[beginOffset + curIndex + i] = 0;
                }
            }
            else
            {
                // A null string still occupies the field, as desSize zero bytes.
                for (int i = 0; i < size; ++i)
                {
                    data[beginOffset + curIndex + i] = 0;
                }
            }
            curIndex += size;
            return this;
        }

        //封装一个string
        public RPCStreamMaker In(string param, uint desSize)
        {
            return In(param, (int) desSize);
        }

        //封装一个float
        public RPCStreamMaker In(float param)
        {
            if (data == null)
                return this;
            byte[] stemp = BitConverter.GetBytes(param);
            int size = sizeof(float);
            if (curIndex + size - 1 >= dataLength)
                return this;
            if (!TypeConvert.IsNetSerLittle())
            {
                for (int i = size - 1; i >= 0; --i)
                {
                    data[beginOffset + curIndex + i] = stemp[i];
                }
            }
            else
            {
                for (int i = 0; i < size; ++i)
                {
                    data[beginOffset + curIndex + i] = stemp[i];
                }
            }
            curIndex += size;
            return this;
        }

        //封装一个double
        public RPCStreamMaker In(double param)
        {
            if (data == null)
                return this;
            byte[] stemp = BitConverter.GetBytes(param);
            int size = sizeof(double);
            if (curIndex + size - 1 >= dataLength)
                return this;
            if (!TypeConvert.IsNetSerLittle())
            {
                for (int i = size - 1; i >= 0; --i)
                {
                    data[beginOffset + curIndex + i] = stemp[i];
                }
            }
            else
            {
                for (int i = 0; i < size; ++i)
                {
                    data[beginOffset + curIndex + i] = stemp[i];
                }
            }
            curIndex += size;
            return this;
        }

        //封装一个string
        public RPCStreamMaker In(string param)
        {
            // Length-prefixed form: the UTF-8 byte count goes first as a ushort, then exactly that
            // many bytes with no padding. For example, "hé" is written as the count 3 followed by
            // 68 C3 A9.
            int size = Encoding.UTF8.GetByteCount(param);
            // Each part checks its own bounds, so if the count fits but the text does not, only
            // the count is written.
            return In((ushort) size).In(param, size);
        }

        //封装一个bool
        public RPCStreamMaker In(bool param)
        {
	        // True is stored as 1 and false as 0 in one byte; the parser treats any nonzero byte
	        // as true.
	        byte p = (byte)(param ? 1 : 0);
            return In(p);
        }

        //封装一个Vector3
        public RPCStreamMaker In(UnityEngine.Vector3 param)
        {
            // Three floats, x then y then z, twelve bytes in all; the parser's Vector3 overload
            // reads them in the same order.
            return In(param.x).In(param.y).In(param.z);
        }

        //封装一个Quaternion
        public RPCStreamMaker In(UnityEngine.Quaternion param)
        {
            // Four floats in x, y, z, w order, matched by the Quaternion case of the parser's
            // Out(Type, out object).
            return In(param.x).In(param.y).In(param.z).In(param.w);
        }

        /// <summary>
        /// Writes desSize zero bytes and advances past them, all or nothing like the fixed string
        /// writer; this is one way to reserve the head bytes that FillHead overwrites.
        /// </summary>
        public RPCStreamMaker InZero(int desSize)
        {
            if (data == null)
                return this;
            int size = desSize;
            if (curIndex + size - 1 >= dataLength)
                return this;
            for (int i = 0; i < size; ++i)
            {
                data[beginOffset + curIndex + i] = 0;
            }
            curIndex += size;
            return this;
        }

        /// <summary>
        /// 封装数据,int,String
        /// </summary>
        public RPCStreamMaker In(Type type, object obj)
        {

            // Dispatches on the given type and unboxes obj, which must hold exactly that type: a
            // boxed int passed with typeof(long) throws InvalidCastException.
            if (type == typeof(sbyte))
                return In((sbyte) obj);
            else if (type == typeof(byte))
                return In((byte) obj);
            else if (type == typeof(short))
                return In((short) obj);
            else if (type == typeof(ushort))
                return In((ushort) obj);
            else if (type == typeof(int))
                return In((int) obj);
            else if (type == typeof(uint))
                return In((uint)obj);
            else if (type == typeof(long))
                return In((long)obj);
            else if (type == typeof(ulong))
                return In((ulong)obj);
            else if (type == typeof(float))
                return In((float)obj);
            else if (type == typeof(double))
                return In((double)obj);
            else if (type == typeof(string))
            {
                string strobj = (string)obj;
                int size = Encoding.UTF8.GetByteCount(strobj);
                // Same layout as In(string): a ushort byte count, then the bytes.
                return In((ushort)size).In(strobj, size);
            }
            else if (type == typeof(bool))
            {
                bool b = (bool)obj;
	            return In((byte)(b ? 1 : 0));
            }
            else if (type == typeof(UnityEngine.Vector3))
            {
                UnityEngine.Vector3 v = (UnityEngine.Vector3)obj;
                return In(v.x).In(v.y).In(v.z);
            }
            else if (type == typeof(UnityEngine.Quaternion))
            {
                UnityEngine.Quaternion v = (UnityEngine.Quaternion)obj;
                return In(v.x).In(v.y).In(v.z).In(v.w);
            }
            // Any other type writes nothing and returns null instead of this, so a chained call
            // after it needs a check.
            return null;
        }

        #endregion
    }//end class

    //RPC数据流解析类（把RPC流中的数据解析出来），字节序由TypeConvert.IsNetSerLittle()决定
    public class RPCStreamParser
    {
        //指向数据的缓冲区区域
        private byte[] data;
        //缓冲区偏移量
        private int beginOffset;
        //读取数据长度限制
        private int dataLength;
        //已读取的索引
        private int curIndex;

        //构造空数据，指定的缓冲区从offset偏移开始，所读取的长度为dataLength的数据
        public RPCStreamParser(byte[] stream, int offset, int length)
        {
            // As in the maker, length is counted from offset and reads stop at offset + length.
            data = stream;
            beginOffset = offset;
            dataLength = length;
            curIndex = 0;
        }

        //构造空数据，指定的缓冲区起始偏移量是0，所读取的长度为缓冲区的有效大小的数据
        public RPCStreamParser(byte[] stream)
        {
            data = stream;
            beginOffset = 0;
            dataLength = data.Length;
            curIndex = 0;
        }

        //从Base64编码文件中解析文件数据
        public RPCStreamParser(string stream)
        {
            // The decoded array becomes the buffer, so text from RPCStreamMaker.ToString is read
            // back from index 0 with its written length as the limit.
            data = Convert.FromBase64String(stream);
            beginOffset = 0;
            dataLength = data.Length;
            curIndex = 0;
        }

        //从缓冲区前面滑出指定数组为size的数据，即从缓冲区pop出尺寸为size的字节数组
        public RPCStreamParser Pop(int size)
        {
            int wantSize = size;
            // Skips size bytes only if all of them lie inside the window; otherwise the position
            // stays where it was.
            if (curIndex + wantSize - 1 >= dataLength)
            {
                return this;
            }
            curIndex += wantSize;
            return this;
        }

        //取出数据
        //切记：stream操作只能操作过在构造时的数据缓冲区长度以内数据，否则将丢弃操作！！！！

        #region
        //从数据流中解析一个signed char；范围在-128--127
        public RPCStreamParser Out(out sbyte param)
        {
            // param is zeroed first, so a read that runs past the window yields 0 and leaves the
            // position unchanged.
            param = 0;
            if (data == null)
                return this;
            if (curIndex >= dataLength)
                return this;
            param = (sbyte) data[beginOffset + curIndex];
            curIndex += sizeof(sbyte);
            return this;
        }

        //从数据流中解析一个unsigned char；范围在0--255
        public RPCStreamParser Out(out byte param)
        {
            sbyte p = 0;
            RPCStreamParser t = Out(out p);
            // Reinterprets the bits, so a stored byte 200 comes back as 200.
            param = (byte) p;
            return t;
        }

        //从数据流中解析一个short；范围在-32,768--32,767
        public RPCStreamParser Out(out short param)
        {
            param = 0;
            if (data == null)
                return this;

            int size = sizeof(short);
            if (curIndex + size - 1 >= dataLength)
                return this;
            // With the little-endian setting, bytes are folded in from the highest index down, so
            // the last byte becomes most significant: 34 12 gives 0x1234, the inverse of the
            // maker.
            if (TypeConvert.IsNetSerLittle())
            {
                for (int i = size - 1; i >= 0; --i)
                {
                    param <<= 8;
                    // Each byte is added as an unsigned value after the shift, so no sign
                    // extension enters between bytes.
                    param += data[beginOffset + curIndex + i];
                }
            }
            else
            {
                // Otherwise the first byte is most significant: 12 34 gives 0x1234.
                for (int i = 0; i < size; ++i)
                {
                    param <<= 8;
                    param += data[beginOffset + curIndex + i];
                }
            }
            curIndex += size;
            return this;
        }

        //从数据流中解析一个unsigned short；unsigned——范围在0--65,535
        public RPCStreamParser Out(out ushort param)
        {
            short p = 0;
            RPCStreamParser t = Out(out p);
            param = (ushort) p;
            return t;
        }

        //从数据流中解析一个int；范围在-2,147,483,648--2,147,483,647
        public RPCStreamParser Out(out int param)
        {
            param = 0;
            if (data == null)
                return this;

            int size = sizeof(int);
            if (curIndex + size - 1 >= dataLength)
                return this;
            // Same folding as for short over four bytes; a stream holding FF FF FF FF yields -1.
            if (TypeConvert.IsNetSerLittle())
            {
                for (int i = size - 1; i >= 0; --i)
                {
                    param <<= 8;
                    param += data[beginOffset + curIndex + i];
                }
            }
            else
            {
                for (int i = 0; i < size; ++i)
                {
                    param <<= 8;
                    param += data[beginOffset + curIndex + i];
                }
            }
            curIndex += size;
            return this;
        }

        //从数据流中解析一个unsigned int；范围在0--4,294,967,295
        public RPCStreamParser Out(out uint param)
        {
            int p = 0;
            RPCStreamParser t = Out(out p);
            // Reinterpreting the signed result restores values above int.MaxValue, such as -1 back
            // to 4294967295.
            param = (uint) p;
            return t;
        }

        //从数据流中解析一个long；范围在-9,223,372,036,854,775,808--9,223,372,036,854,775,807
        public RPCStreamParser Out(out long param)
        {
            param = 0;
            if (data == null)
                return this;

            int size = sizeof(long);
            if (curIndex + size - 1 >= dataLength)
                return this;
            // Eight bytes are folded the same way as for int.
            if (TypeConvert.IsNetSerLittle())
            {
                for (int i = size - 1; i >= 0; --i)
                {
                    param <<= 8;
                    param += data[beginOffset + curIndex + i];
                }
            }
            else
            {
                for (int i = 0; i < size; ++i)
                {
                    param <<= 8;
                    param += data[beginOffset + curIndex + i];
                }
            }
            curIndex += size;
            return this;
        }

        //从数据流中解析一个unsigned long；范围在0--18,446,744,073,709,551,615
        public RPCStreamParser Out(out ulong param)
        {
            long p = 0;
            RPCStreamParser t = Out(out p);
            param = (ulong) p;
            return t;
        }

        //从数据流中解析一个string
        public RPCStreamParser Out(out string param, int desSize)
        {
            param = null;
            if (data == null)
                return this;
            int size = desSize;
            // The field must lie wholly inside the window; otherwise param stays null and nothing
            // is consumed.
            if (curIndex + size - 1 >= dataLength)
                return this;
            byte[] temp = new byte[size];
            int i = 0;
            for (; i < size; ++i)
            {
                // The text ends at the first zero byte, but the position still advances by the
                // whole field: 61 62 63 00 00 with desSize 5 gives "abc" and moves five bytes on.
                if (data[beginOffset + curIndex + i] == 0)
                    break;
                temp[i] = data[beginOffset + curIndex + i];
            }
            byte[] conver = new byte[i];
            for (int j = 0; j < i; ++j)
            {
                conver[j] = temp[j];
            }
            // An all-zero field gives an empty string rather than null.
            param = Encoding.UTF8.GetString(conver);
            curIndex += size;
            return this;
        }

        //从数据流中解析一个string
        public RPCStreamParser Out(out string param, uint desSize)
        {
            return Out(out param, (int) desSize);
        }

        //从数据流中解析一个float
        public RPCStreamParser Out(out float param)
        {
            param = 0;
            if (data == null)
                return this;
            int size = sizeof(float);
            // Four bytes must remain; BitConverter then rebuilds the float from them.
            if (curIndex + size - 1 >= dataLength)
                return this;
            byte[] stemp = new byte[size];
            if (TypeConvert.IsNetSerLittle())
            {
                for (int i = size - 1; i >= 0; --i)
                {
                    stemp[i] = data[beginOffset + curIndex + i];
                }
            }
            else
            {
                for (int i = 0; i < size; ++i)
                {
                    stemp[i] = data[beginOffset + curIndex + i];
                }
            }
            param = BitConverter.ToSingle(stemp, 0);
            curIndex += size;
            return this;
        }

        //从数据流中解析一个double
        public RPCStreamParser Out(out double param)
        {
            param = 0;
            if (data == null)
                return this;
            int size = sizeof(double);
            if (curIndex + size - 1 >= dataLength)
                return this;
            byte[] stemp = new byte[size];
            if (TypeConvert.IsNetSerLittle())
            {
                for (int i = size - 1; i >= 0; --i)
                {
                    stemp[i] = data[beginOffset + curIndex + i];
                }
            }
            else
            {
                for (int i = 0; i < size; ++i)
                {
                    stemp[i] = data[beginOffset + curIndex + i];
                }
            }
            param = BitConverter.ToDouble(stemp, 0);
            curIndex += size;
            return this;
        }

        //从数据流中解析一个string
        public RPCStreamParser Out(out string param)
        {
            ushort size = 0;
            string temp = null;
            // Reads the ushort count, then exactly that many bytes. If the count cannot be read,
            // size stays 0 and the zero-width field read returns an empty string, so an exhausted
            // stream gives "" here. A count whose body runs past the window gives null.
            RPCStreamParser t = Out(out size).Out(out temp, size);
            param = temp;
            return t;
        }

        //从数据流中解析一个bool
        public RPCStreamParser Out(out bool param)
        {
            byte temp = 0;
            RPCStreamParser t = Out(out temp);
            // A dropped read leaves temp at 0, so reading past the end gives false.
            param = (temp > 0);
            return t;
        }

        /// <summary>从数据流中解析一个Vector3 (x, y, z floats, as In(Vector3) writes them)</summary>
        public RPCStreamParser Out(out UnityEngine.Vector3 param)
        {
            float dx = 0.0f, dy = 0.0f, dz = 0.0f;
            // Any float that lies past the window stays 0, so a truncated vector comes back partly
            // zero rather than failing.
            RPCStreamParser t = Out(out dx).Out(out dy).Out(out dz);
            param = new UnityEngine.Vector3(dx, dy, dz);
            return t;
        }

        /// <summary>
        /// 解析数据,int,String
        /// </summary>
        public RPCStreamParser Out(Type type, out object obj)
        {
            // Mirrors In(Type, object): each case reads with the matching overload and boxes the
            // result as exactly the requested type, so callers can unbox it with that type.
            if (type == typeof(sbyte))
            {
                sbyte param = 0;
                RPCStreamParser t = Out(out param);
                obj = param;
                return t;
            }
            else if (type == typeof(byte))
            {
                byte param = 0;
                RPCStreamParser t = Out(out param);
                obj = param;
                return t;

            }
            else if (type == typeof(short))
            {
                short param = 0;
                RPCStreamParser t = Out(out param);
                obj = param;
                return t;
            }
            else if (type == typeof(ushort))
            {
                ushort param = 0;
                RPCStreamParser t = Out(out param);
                obj = param;
                return t;
            }
            else if (type == typeof(int))
            {
                int param = 0;
                RPCStreamParser t = Out(out param);
                obj = param;
                return t;
            }
            else if (type == typeof(uint))
            {
                uint param = 0;
                RPCStreamParser t = Out(out param);
                obj = param;
                return t;
            }
            else if (type == typeof(long))
            {
                long param = 0;
                RPCStreamParser t = Out(out param);
                obj = param;
                return t;
            }
            else if (type == typeof(ulong))
            {
                ulong param = 0;
                RPCStreamParser t = Out(out param);
                obj = param;
                return t;
            }
            else if (type == typeof(float))
            {
                float param = 0.0f;
                RPCStreamParser t = Out(out param);
                obj = param;
                return t;
            }
            else if (type == typeof(double))
            {
                double param = 0.0;
                RPCStreamParser t = Out(out param);
                obj = param;
                return t;
            }
            else if (type == typeof(string))
            {
                ushort size = 0;
                string temp = null;
                RPCStreamParser t = Out(out size).Out(out temp, size);
                obj = temp;
                return t;
            }
            else if (type == typeof(bool))
            {
                byte temp = 0;
                RPCStreamParser t = Out(out temp);
                obj = (temp > 0);
                return t;
            }
            else if (type == typeof(UnityEngine.Vector3))
            {
                float dx = 0.0f, dy = 0.0f, dz = 0.0f;
                RPCStreamParser t = Out(out dx).Out(out dy).Out(out dz);
                obj = new UnityEngine.Vector3(dx, dy, dz);
                return t;
            }
            
            else if (type == typeof(UnityEngine.Quaternion))
            {
                float dx = 0.0f, dy = 0.0f, dz = 0.0f, dw = 0.0f;
                // Components are read in x, y, z, w order, the order In(Quaternion) writes.
                RPCStreamParser t = Out(out dx).Out(out dy).Out(out dz).Out(out dw);
                obj = new UnityEngine.Quaternion(dx, dy, dz, dw);
                return t;
            }
            // For any other type nothing is read, obj is null, and the method returns null instead
            // of this.
            obj = null;
            return null;
        }
        #endregion
    }//end class
}//end namespace
