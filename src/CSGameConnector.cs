/*
 * The client's link to the game server: one TCP connection. A packet is the command ID and the
 * body length, each a little-endian 32-bit int, then the body.
 */
using System.IO;
using System.Net.Sockets;
using SGNetwork;
using SGShared;

/// <summary>
/// 게임 서버 연결
/// </summary>
public class CSGameConnector
{
    #region 변수
    private static CSGameConnector instance;   //!< 인스턴스

    private TcpClient m_client;
    private BinaryWriter m_writer;             //!< 리틀 엔디언으로 쓴다
    #endregion

    #region instance
    public static CSGameConnector Instance
    {
        get
        {
            if (instance == null)
                instance = new CSGameConnector();
            return instance;
        }
    }
    #endregion

    #region 연결
    //! host, port는 설정에서 받는다
    public void Connect(string host, int port)
    {
        m_client = new TcpClient(host, port);
        m_writer = new BinaryWriter(m_client.GetStream());
    }
    #endregion

    #region 보내기
    //! buffer의 앞 length 바이트를 보낸다
    public void SendSerialPacket(PacketCommandID commandID, int length, byte[] buffer)
    {
        m_writer.Write((int)commandID);
        m_writer.Write(length);
        m_writer.Write(buffer, 0, length);
        m_writer.Flush();
    }

    //! 주체 종류와 값 하나를 보낸다
    public void SendCommandOne(PacketCommandID commandID, VarOwnerType ownerType, long value)
    {
        byte[] arrange = new byte[VarParser.PACKETSIZE_64 * 2];
        COutputBuffer outputBuffer = new COutputBuffer(arrange);

        outputBuffer.WriteVariant64((long)ownerType);
        outputBuffer.WriteVariant64(value);
        SendSerialPacket(commandID, outputBuffer.Length(), arrange);
    }
    #endregion
}
