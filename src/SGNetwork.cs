/*
 * The packet codec the managers read and write with: base-128 varints (low 7 bits first, the high
 * bit set on every byte but the last) and strings sent as a varint byte count followed by that
 * many bytes of UTF-16LE text. Also holds the command IDs the client sends.
 */
using System;
using System.Text;

namespace SGNetwork
{
    //! 클라이언트가 보내는 명령
    public enum PacketCommandID
    {
        C2G_CHEONHARAID_REQUEST,
        C2G_CHEONHARAID_ATTACK,
        C2G_SHARE_FREEWARRING,
    }

    public class VarParser
    {
        public const int PACKETSIZE_64 = 10;       //!< 64비트 varint 최대 바이트 수
    }

    //! 패킷 읽기
    public class CInputBuffer
    {
        #region 변수
        private byte[] m_buffer;
        private int m_startPos;                    //!< 읽기 시작 위치
        private int m_pos;                         //!< 현재 읽는 위치
        #endregion

        #region 생성자
        public CInputBuffer(byte[] buffer, int pos)
        {
            m_buffer = buffer;
            m_startPos = pos;
            m_pos = pos;
        }
        #endregion

        #region 읽기
        public long ReadVarint64()
        {
            ulong value = 0;
            int shift = 0;
            byte b;
            do
            {
                b = m_buffer[m_pos++];
                value |= (ulong)(b & 0x7F) << shift;
                shift += 7;
            } while ((b & 0x80) != 0);
            return (long)value;
        }

        //! 긴 varint도 끝까지 읽어 위치가 어긋나지 않는다
        public int ReadVarint32()
        {
            return (int)ReadVarint64();
        }

        public string ReadUnicodeString()
        {
            int byteCount = (int)ReadVarint64();
            string text = Encoding.Unicode.GetString(m_buffer, m_pos, byteCount);
            m_pos += byteCount;
            return text;
        }

        //! 시작 위치부터 읽은 바이트 수
        public int Length()
        {
            return m_pos - m_startPos;
        }
        #endregion
    }

    //! 패킷 쓰기
    public class COutputBuffer
    {
        #region 변수
        private byte[] m_buffer;
        private int m_pos;                         //!< 쓴 바이트 수
        #endregion

        #region 생성자
        public COutputBuffer(byte[] buffer)
        {
            m_buffer = buffer;
        }
        #endregion

        #region 쓰기
        //! 음수는 64비트 패턴 그대로
        public void WriteVariant64(long value)
        {
            ulong bits = (ulong)value;
            while (bits >= 0x80)
            {
                m_buffer[m_pos++] = (byte)(bits | 0x80);
                bits >>= 7;
            }
            m_buffer[m_pos++] = (byte)bits;
        }

        public void WriteUnicodeString(string text)
        {
            byte[] bytes = Encoding.Unicode.GetBytes(text);
            WriteVariant64(bytes.Length);
            Array.Copy(bytes, 0, m_buffer, m_pos, bytes.Length);
            m_pos += bytes.Length;
        }

        public int Length()
        {
            return m_pos;
        }
        #endregion
    }
}
