/*
 * Free war: the free wars and their rankings, the button's animation name, the shared rankings,
 * their request and the rank view's shared tab.
 */
using System.Linq;
using SGNetwork;
using Xunit;

public class FreeWarTests
{
    /// <summary>
    /// The singleton keeps its state between tests, so the constructor clears both the normal and
    /// the shared tables.
    /// </summary>
    CSFreeWar freeWar = CSFreeWar.Instance;

    public FreeWarTests()
    {
        freeWar.ClearAllFreeWarUserInfo();
        freeWar.ClearShareFreeWarInfo();
    }

    /// <summary>
    /// Three shared rows: the first two belong to war 9 and the last to war 7, so 9 is the latest
    /// shared war and the last row stays off the shared tab.
    /// </summary>
    void SharedRows()
    {
        int length;
        byte[] reply = GameServer.Reply(out length,
            2, 3000000000L, 11, 4, 1, 80, 9, 500, "강감찬",
            1, 3000000001L, 12, 6, 0, 95, 9, 500, "이순신",
            1, 3000000002L, 11, 3, 2, 40, 7, 400, "Old");
        freeWar.OnArrivedSharedFreeWarUserInfo(length, reply);
    }

    [Fact]
    public void BasicInfoListsNewestFirst()
    {
        int length;
        // The values form pairs of war number and start time (3/100, 5/300, 4/200), and the list
        // comes back with the highest number first.
        byte[] reply = GameServer.Reply(out length, 3, 100, 5, 300, 4, 200);
        freeWar.ParseFreeWarBasicInfo(length, reply);
        Assert.Equal(new long[] { 5, 4, 3 }, freeWar.GetFreeWarBasicList());
        Assert.Equal(5, freeWar.GetLatestFreeWarBasicNumber());
        Assert.Equal(200, freeWar.FindFreeWarBasicInfo(4).startTime);

        // Clearing user info also empties the basic list, so the latest lookup returns null.
        freeWar.ClearAllFreeWarUserInfo();
        Assert.Empty(freeWar.GetFreeWarBasicList());
        Assert.Null(freeWar.GetLatestFreeWarBasic());
    }

    [Fact]
    public void RankingRowsAreFoundByAIDAndListedByRank()
    {
        int length;
        byte[] reply = GameServer.Reply(out length, 5, 300);
        freeWar.ParseFreeWarBasicInfo(length, reply);
        // The rows hold nine values each, starting with war number and AID. The 70000000000 guild
        // value needs a 64-bit field. Only war 5 has basic info, so war 6 reports no added rows.
        reply = GameServer.Reply(out length,
            5, 1001, 50, 5, 1, 2, 60, 70000000000L, 1,
            5, 1002, 70, 7, 0, 1, 65, 0, 1,
            6, 1004, 1, 1, 1, 1, 1, 0, 1,
            5, 1003, 10, 1, 6, 3, 40, 0, 2);
        freeWar.ParseFreeWarUserInfoRankList(length, reply);
        Assert.Equal(70000000000L, freeWar.GetFreeWarOneUserInfo(5, 1001).guildEID);
        Assert.Equal(2, freeWar.GetFreeWarOneUserInfo(5, 1003).countryid);
        // Ordered by the sixth value, 1002 has 1 and 1001 has 2, and 1003, with 3, is not in the
        // list requested with 2.
        Assert.Equal(new long[] { 1002, 1001 }, freeWar.FindFreeWarBasicInfo(5).GetFreeWarOneUserAIDList(2));
        Assert.True(freeWar.IsAddFreeWarOneUserInfo(5));
        Assert.False(freeWar.IsAddFreeWarOneUserInfo(6));
    }

    [Fact]
    public void AnimationNameFollowsGlobalAndPlayerValues()
    {
        string[] names = new string[6];
        for (int i = 0; i < 3; i++)
        {
            // Global 2 gives Stand and Hover. Global 1 with player 0 gives Ready. Player 1 gives
            // Active. The false argument adds the _Hover suffix.
            SGShared.PlayerData.GlobalInfo.Instance.SetData(20016L, i == 0 ? 2 : 1);
            CSPlayer.Instance.GetPlayerInfo(0).SetPlayerNormalData(21039L, i == 2 ? 1 : 0);
            names[i] = freeWar.GetAnimationName(true);
            names[i + 3] = freeWar.GetAnimationName(false);
        }
        Assert.Equal(new string[] { "Stand", "Ready", "Active", "Hover", "Ready_Hover", "Active_Hover" }, names);
    }

    [Fact]
    public void SharedRowsKeepTheirOwnTable()
    {
        SharedRows();
        Assert.Equal(9, freeWar.GetLatestShareFreeWarBasicNumber());
        CSFreeWar.FreeWarOneUserInfo row = freeWar.GetShareFreeWarOneUserInfo(9, 3000000001L);
        Assert.Equal("이순신", row.name);
        Assert.Equal(12, row.serverID);
        Assert.Null(freeWar.FindFreeWarBasicInfo(9));

        freeWar.ClearShareFreeWarInfo();
        Assert.Equal(0, freeWar.GetLatestShareFreeWarBasicNumber());
    }

    [Fact]
    public void RequestSharedRankingSendsTheID()
    {
        // The helper records the body sent under the given command, and shared war 9 goes out as
        // the single byte 9.
        byte[] body = CheonhaRaidTests.Sent(delegate { freeWar.Request_ShareFreewarRanking(9); }, PacketCommandID.C2G_SHARE_FREEWARRING);
        Assert.Equal(new byte[] { 9 }, body);
    }

    [Fact]
    public void SharedTabShowsTheLatestSharedFreeWarByRank()
    {
        SharedRows();
        freeWar.Receive_ShareFreewarRanking();
        // A second receive still yields two rows, so the tab's rows are not doubled, and once the
        // shared table is cleared the tab is empty.
        freeWar.Receive_ShareFreewarRanking();
        Assert.Equal(new long[] { 3000000001L, 3000000000L },
            RankDetailViewController.Instance.GetShareFreewarRows().Select(r => r.aid));

        freeWar.ClearShareFreeWarInfo();
        freeWar.Receive_ShareFreewarRanking();
        Assert.Empty(RankDetailViewController.Instance.GetShareFreewarRows());
    }
}
