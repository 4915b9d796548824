/*
 * A plain stand-in for the game server, which is not rebuilt here: it listens on a port of this
 * machine (0 picks a free one), accepts the client and reads the packets it sent, each the command
 * ID and the body length as little-endian 32-bit ints, then the body. Reply builds a reply body
 * from numbers (varints) and strings; the host hands it to the managers' arrival calls.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using SGNetwork;

public class GameServer
{
    private TcpListener m_listener;
    private BinaryReader m_reader;

    public GameServer(int port)
    {
        m_listener = new TcpListener(IPAddress.Loopback, port);
        m_listener.Start();
    }

    public int Port
    {
        get { return ((IPEndPoint)m_listener.LocalEndpoint).Port; }
    }

    //! 다음 패킷의 본문. 처음 부르면 클라이언트를 받는다
    public byte[] ReadPacket(out PacketCommandID commandID)
    {
        if (m_reader == null)
            m_reader = new BinaryReader(m_listener.AcceptTcpClient().GetStream());

        commandID = (PacketCommandID)m_reader.ReadInt32();
        int length = m_reader.ReadInt32();
        return m_reader.ReadBytes(length);
    }

    //! 응답 본문: 숫자는 varint, 문자열은 UnicodeString
    public static byte[] Reply(out int length, params object[] values)
    {
        byte[] buffer = new byte[4096];
        COutputBuffer outputBuffer = new COutputBuffer(buffer);
        foreach (object value in values)
        {
            if (value is string)
                outputBuffer.WriteUnicodeString((string)value);
            else
                outputBuffer.WriteVariant64(Convert.ToInt64(value));
        }
        length = outputBuffer.Length();
        return buffer;
    }
}
