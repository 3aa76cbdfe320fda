/*
 * Packs primitive values and strings into a fixed-size byte array for sending, keeping the first
 * two bytes free for a length header. Each write appends the value's BitConverter bytes at the
 * cursor. GetBytes then copies the written part and stamps the payload length into the header.
 */
namespace KxTool
{
    using System.Text;
    using System;

    public class KxNetworkStreamWrite
    {
        /// <summary>
        /// Smallest buffer allowed; the constructor raises any smaller size to this.
        /// </summary>
        public static ushort MIN_SIZE = 32;

        // 数据
        byte[] mBuffer;
        // 尺寸
        ushort mMaxSize;

        // 当前写的光标
        ushort mWriteCur = 2;

        // 网络Key
        public string key = string.Empty;

        /// <summary>
        /// The buffer never grows, so its size must cover every value written. A write that runs
        /// past the end throws from Array.Copy; a 32-byte buffer holds the header plus 30 bytes.
        /// </summary>
        public KxNetworkStreamWrite(ushort size)
        {
            mMaxSize = size < MIN_SIZE ? MIN_SIZE : size;
            mBuffer = new byte[mMaxSize];
        }

        /// <summary>
        /// The header holds the payload length, which is the cursor minus two. After one int and
        /// one bool the cursor is 7, so the header is 5 and the returned array is 7 bytes long. The
        /// header is copied last, over the two reserved bytes.
        /// </summary>
        public byte[] GetBytes()
        {
            byte[] head = BitConverter.GetBytes((ushort)(mWriteCur - 2));

            byte[] buff = new byte[mWriteCur];
            Array.Copy(mBuffer, 0, buff, 0, mWriteCur);

            Array.Copy(head, 0, buff, 0, head.Length);

            return buff;
        }

        public void write(bool data)
        {
            byte[] dst = BitConverter.GetBytes(data);

            Array.Copy(dst, 0, mBuffer, mWriteCur, dst.Length);

            mWriteCur += (ushort)dst.Length;
        }

        public void write(char data)
        {
            byte[] dst = BitConverter.GetBytes(data);

            Array.Copy(dst, 0, mBuffer, mWriteCur, dst.Length);

            mWriteCur += (ushort)dst.Length;
        }

        public void write(double data)
        {
            byte[] dst = BitConverter.GetBytes(data);

            Array.Copy(dst, 0, mBuffer, mWriteCur, dst.Length);

            mWriteCur += (ushort)dst.Length;
        }

        public void write(float data)
        {
            byte[] dst = BitConverter.GetBytes(data);

            Array.Copy(dst, 0, mBuffer, mWriteCur, dst.Length);

            mWriteCur += (ushort)dst.Length;
        }

        public void write(int data)
        {
            byte[] dst = BitConverter.GetBytes(data);

            Array.Copy(dst, 0, mBuffer, mWriteCur, dst.Length);

            mWriteCur += (ushort)dst.Length;
        }

        public void write(long data)
        {
            byte[] dst = BitConverter.GetBytes(data);

            Array.Copy(dst, 0, mBuffer, mWriteCur, dst.Length);

            mWriteCur += (ushort)dst.Length;
        }

        public void write(short data)
        {
            byte[] dst = BitConverter.GetBytes(data);

            Array.Copy(dst, 0, mBuffer, mWriteCur, dst.Length);

            mWriteCur += (ushort)dst.Length;
        }

        public void write(uint data)
        {
            byte[] dst = BitConverter.GetBytes(data);

            Array.Copy(dst, 0, mBuffer, mWriteCur, dst.Length);

            mWriteCur += (ushort)dst.Length;
        }

        public void write(ulong data)
        {
            byte[] dst = BitConverter.GetBytes(data);

            Array.Copy(dst, 0, mBuffer, mWriteCur, dst.Length);

            mWriteCur += (ushort)dst.Length;
        }

        public void write(ushort data)
        {
            byte[] dst = BitConverter.GetBytes(data);

            Array.Copy(dst, 0, mBuffer, mWriteCur, dst.Length);

            mWriteCur += (ushort)dst.Length;
        }

        /// <summary>
        /// Writes the UTF-7 byte count as a ushort and then the bytes themselves, the layout that
        /// KxNetworkStreamRead reads back.
        /// </summary>
        public void write(string data)
        {
            byte[] dst = Encoding.UTF7.GetBytes(data);

            write((ushort)dst.Length);

            //输出字符串 数据
            Array.Copy(dst, 0, mBuffer, mWriteCur, dst.Length);

            mWriteCur += (ushort)dst.Length;
        }
    }
}
