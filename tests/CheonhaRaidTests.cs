/*
 * Hall of fame: the requests as the server reads them, and the board rebuilt from replies.
 */
using System;
using SGNetwork;
using SGShared;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests share singletons and static engine values, which is why test parallelization is turned
/// off for the assembly.
/// </summary>
public class CheonhaRaidTests
{
    const long AID = 1234567890123L;

    //! 새 서버에 연결하고 send가 보낸 패킷을 서버가 읽은 대로
    public static byte[] Sent(Action send, PacketCommandID expected)
    {
        // A fresh listener on port 0 per call means each call gets a new connection.
        // SendSerialPacket flushes, so the body has already left when ReadPacket blocks for it.
        GameServer server = new GameServer(0);
        CSGameConnector.Instance.Connect("localhost", server.Port);
        CSPlayer.Instance.SetAID(AID);
        send();
        PacketCommandID commandID;
        byte[] body = server.ReadPacket(out commandID);
        Assert.Equal(expected, commandID);
        return body;
    }

    static long[] Read(byte[] body)
    {
        CInputBuffer input = new CInputBuffer(body, 0);
        // The third value is the count of body bytes left unread. A 0 there means the body is
        // exactly the owner type and the AID.
        return new long[] { input.ReadVarint64(), input.ReadVarint64(), body.Length - input.Length() };
    }

    [Fact]
    public void RequestInfoSendsTheAID()
    {
        byte[] body = Sent(delegate { CSCheonhaRaid.Instance.RequestInfo(false); }, PacketCommandID.C2G_CHEONHARAID_REQUEST);
        Assert.Equal(new long[] { (long)VarOwnerType.CommandOwnerType, AID, 0 }, Read(body));
    }

    [Fact]
    public void RequestAttackSendsTheAID()
    {
        byte[] body = Sent(delegate { CSCheonhaRaid.Instance.RequestAttack(); }, PacketCommandID.C2G_CHEONHARAID_ATTACK);
        Assert.Equal(new long[] { (long)VarOwnerType.CommandOwnerType, AID, 0 }, Read(body));
    }

    [Fact]
    public void ReplyRebuildsTheBoardAndOpensTheWindowOnlyWhenAsked()
    {
        CSCheonhaRaid raid = CSCheonhaRaid.Instance;
        int length;
        // The last two numbers before the tiers are the leader values, matched to entries in
        // order, so the player's entry, the second one, gets 12.
        byte[] reply = GameServer.Reply(out length, 900, 2, 7, 2,
            1, 2000000000001L, 80, 1200, "천하무적", "청룡",
            2, AID, 75, 900, "Hero", "Tiger",
            11, 12,
            2, 1, 1, 5, 2, 10, 3);

        // The request is read before the reply is handed over. The flag given to the most recent
        // RequestInfo decides whether the window opens.
        Sent(delegate { raid.RequestInfo(false); }, PacketCommandID.C2G_CHEONHARAID_REQUEST);
        raid.OnArrivedInfo(length, reply);
        Assert.False(SMGUIManager.GUIManager.Instance.IsOpenCheonhaRaid());

        Sent(delegate { raid.RequestInfo(true); }, PacketCommandID.C2G_CHEONHARAID_REQUEST);
        raid.OnArrivedInfo(length, reply);
        Assert.True(SMGUIManager.GUIManager.Instance.IsOpenCheonhaRaid());

        Assert.Equal(new long[] { 900, 2, 7 }, new long[] { raid.MyBest, raid.MyRank, raid.Round });
        Assert.Equal("천하무적", raid.GetList()[0].Name);
        Assert.Equal("청룡", raid.GetList()[0].GuildName);
        Assert.Same(raid.GetList()[1], raid.GetEntry(AID));
        Assert.Equal(12, raid.GetEntry(AID).LeaderCmd);
        Assert.Equal(900, raid.GetEntry(AID).Best);
        Assert.Equal(2, raid.GetRewardTiers().Count);
        Assert.Equal(10, raid.GetRewardTiers()[1].RankTo);
        Assert.Equal(3, raid.GetRewardTiers()[1].Count);
    }

    [Fact]
    public void ShortReplyKeepsTiersAndEmptyReplyClearsTheBoard()
    {
        CSCheonhaRaid raid = CSCheonhaRaid.Instance;
        int length;
        // This reply has 0 entries, so there are no leader values, and then 1 tier of ranks 4-4
        // with count 9.
        byte[] tiers = GameServer.Reply(out length, 1, 1, 1, 0, 1, 4, 4, 9);
        raid.OnArrivedInfo(length, tiers);
        // This reply ends right after its one entry, so it carries no leader values and no tier
        // list. The leader therefore stays 0 and the earlier tier is kept.
        byte[] reply = GameServer.Reply(out length, 5, 1, 3, 1, 1, AID, 70, 5, "Hero", "");
        raid.OnArrivedInfo(length, reply);
        Assert.Equal(0, raid.GetEntry(AID).LeaderCmd);
        Assert.Equal(9, raid.GetRewardTiers()[0].Count);

        // A length of 0 empties the list, the AID lookup and the three totals.
        raid.OnArrivedInfo(0, reply);
        Assert.Empty(raid.GetList());
        Assert.Null(raid.GetEntry(AID));
        Assert.Equal(0, raid.MyBest + raid.MyRank + raid.Round);
    }
}
