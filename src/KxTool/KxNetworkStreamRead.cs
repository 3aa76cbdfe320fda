/*
 * Reads values back, in order, from a byte array laid out like KxNetworkStreamWrite's output: a
 * two-byte length header, then fields packed back to back in BitConverter's byte order. The caller
 * must read the same types in the same order they were written, because nothing in the data marks
 * a field's type.
 */
using System;
using System.Text;

namespace KxTool
{
    public class KxNetworkStreamRead
    {
        byte[] mBuffer;
        /// <summary>
        /// The cursor starts at 2 to skip the length header.
        /// </summary>
        ushort mReadCur = 2;

        public KxNetworkStreamRead(byte[] buffer)
        {
            mBuffer = buffer;
            mReadCur = 2;
        }

        /// <summary>
        /// Returns the value as T. A type not listed returns default(T) (null for reference
        /// types) and does not move the cursor.
        /// </summary>
        public T Read<T>()
        {
            return (T)ReadObject<T>();
        }

        /// <summary>
        /// Each branch decodes at the cursor and moves it by that type's width; for example,
        /// reading an int at offset 2 leaves the cursor at 6. Reading past the end of the buffer
        /// throws from BitConverter or the encoder.
        /// </summary>
        object ReadObject<T>()
        {
            if (typeof(T) == typeof(bool))
            {
                object _obj = BitConverter.ToBoolean(mBuffer, mReadCur);
                mReadCur += 1;
                return _obj;
            }
            else if (typeof(T) == typeof(char))
            {
                object _obj = BitConverter.ToChar(mBuffer, mReadCur);
                mReadCur += 2;
                return _obj;
            }
            else if (typeof(T) == typeof(double))
            {
                object _obj = BitConverter.ToDouble(mBuffer, mReadCur);
                mReadCur += 8;
                return _obj;
            }
            else if (typeof(T) == typeof(float))
            {
                object _obj = BitConverter.ToSingle(mBuffer, mReadCur);
                mReadCur += 4;
                return _obj;
            }
            else if (typeof(T) == typeof(long))
            {
                object _obj = BitConverter.ToInt64(mBuffer, mReadCur);
                mReadCur += 8;
                return _obj;
            }
            else if (typeof(T) == typeof(int))
            {
                object _obj = BitConverter.ToInt32(mBuffer, mReadCur);
                mReadCur += 4;
                return _obj;
            }
            else if (typeof(T) == typeof(uint))
            {
                object _obj = BitConverter.ToUInt32(mBuffer, mReadCur);
                mReadCur += 4;
                return _obj;
            }
            else if (typeof(T) == typeof(short))
            {
                object _obj = BitConverter.ToInt16(mBuffer, mReadCur);
                mReadCur += 2;
                return _obj;
            }
            else if (typeof(T) == typeof(ushort))
            {
                object _obj = BitConverter.ToUInt16(mBuffer, mReadCur);
                mReadCur += 2;
                return _obj;
            }
            else if (typeof(T) == typeof(string))
            {
                // A string is a ushort byte count followed by that many UTF-7 bytes, matching the
                // writer, so a 5-byte string moves the cursor by 7.
                ushort length = BitConverter.ToUInt16(mBuffer, mReadCur);
                mReadCur += 2;

                object _obj = Encoding.UTF7.GetString(mBuffer, mReadCur, length);
                mReadCur += length;
                return _obj;
            }

            return default(T);
        }
    }
}
