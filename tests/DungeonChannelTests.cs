/*
 * Dungeon rooms: the paged listing, the room checkbox filter, member lists and channel changes.
 */
using System.Collections.Generic;
using SGShared;
using Xunit;

public class DungeonChannelTests
{
    CSDungeonChannelMgr mgr = CSDungeonChannelMgr.Instance;

    /// <summary>
    /// xUnit builds a new instance for each test, so this reset runs before every test on the
    /// shared singleton: it drops leftover rooms, rebuilds the page inventory, turns the room
    /// checkbox filter off and sets the player's AID to 42, which CheckboxKeepsOnlyMyRooms depends
    /// on.
    /// </summary>
    public DungeonChannelTests()
    {
        mgr._dic_ChannelInfoDic_Dun.Clear();
        mgr.InitDunChInven();
        SMGUIManager.GUIManager.Instance.Set5524_TGL_RoomCheckBox(false);
        CSPlayer.Instance.SetAID(42);
    }

    /// <summary>
    /// Adds a room with the given ID and leader and returns the same object the manager stored, so
    /// a test can change it afterwards, for example by adding to its UserList.
    /// </summary>
    CSDungeonChannelMgr.DunChannelInfo Room(long channelID, long leaderAID)
    {
        CSDungeonChannelMgr.DunChannelInfo info = new CSDungeonChannelMgr.DunChannelInfo();
        info.channelID = channelID;
        info.LeaderAID = leaderAID;
        mgr.AddChannelInfo_Dun(info);
        return info;
    }

    List<long> Page(PageDataInven.RequestPageType type)
    {
        return mgr.GetDunChannelList(type);
    }

    [Fact]
    public void RoomsListInPagesInChannelOrder()
    {
        Assert.Empty(Page(PageDataInven.RequestPageType.RPT_Current));
        Assert.Equal(1, mgr.GetDunChInven().MaxPageCount);

        // Since 7 and 25 share no factor, (i * 7) % 25 + 1 gives each ID from 1 to 25 exactly once
        // in a scrambled order (1, 8, 15, 22, 4, ...), so the sorted pages below show that the
        // listing sorts by channel ID; 25 rooms at 10 per page make 3 pages.
        for (long i = 0; i < 25; i++)
            Room((i * 7) % 25 + 1, 0);
        Assert.Equal(3, mgr.GetDunChInven().MaxPageCount);
        Assert.Equal(new long[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 }, Page(PageDataInven.RequestPageType.RPT_Current));
        Assert.Equal(new long[] { 11, 12, 13, 14, 15, 16, 17, 18, 19, 20 }, Page(PageDataInven.RequestPageType.RPT_Next));
        Assert.Equal(new long[] { 21, 22, 23, 24, 25 }, Page(PageDataInven.RequestPageType.RPT_Next));
        // Next on the last page stays on page 3, and Prev from there returns page 2, which starts
        // at 11.
        Assert.Equal(new long[] { 21, 22, 23, 24, 25 }, Page(PageDataInven.RequestPageType.RPT_Next));
        Assert.Equal(11, Page(PageDataInven.RequestPageType.RPT_Prev)[0]);
    }

    [Fact]
    public void ReAddReplacesAndDeleteDrops()
    {
        Room(3, 0);
        CSDungeonChannelMgr.DunChannelInfo room = Room(2, 0);
        // Adding channel 3 again with a new leader replaces the stored object rather than adding a
        // second entry, so the page below lists 3 only once.
        Assert.Same(Room(3, 9), mgr._dic_ChannelInfoDic_Dun[3]);
        mgr.DeleteChannelInfo_Dun(room);
        CSDungeonChannelMgr.DunChannelInfo found;
        Assert.False(mgr.FindChannelInfo_Dun(2, out found));
        Assert.Equal(new long[] { 3 }, Page(PageDataInven.RequestPageType.RPT_Current));
    }

    [Fact]
    public void CheckboxKeepsOnlyMyRooms()
    {
        Room(1, 42);
        Room(2, 7);
        // Room 3 is led by player 7 but lists the player (42) as a member, while room 2 involves
        // 42 in neither way; with the filter on, only rooms 1 and 3 remain.
        Room(3, 7).UserList.Add(42);
        SMGUIManager.GUIManager.Instance.Set5524_TGL_RoomCheckBox(true);
        Assert.Equal(new long[] { 1, 3 }, Page(PageDataInven.RequestPageType.RPT_Current));
    }

    [Fact]
    public void MemberListReplacesAKnownRoomsMembers()
    {
        CSDungeonChannelMgr.DunChannelInfo room = Room(5, 0);
        room.UserList.Add(1);
        VarDataPair member = new VarDataPair();
        member.Value = 42;
        // The list for room 5 replaces its old member 1 with 42, and the list for room 6, which
        // was never added, creates no room.
        mgr.UpdateDunUserList(new List<VarDataPair> { member }, 5);
        mgr.UpdateDunUserList(new List<VarDataPair>(), 6);
        Assert.Equal(new long[] { 42 }, room.UserList);
        Assert.Single(mgr._dic_ChannelInfoDic_Dun);
    }

    [Fact]
    public void LeavingMovesChatOnThatChannelToWorld()
    {
        mgr.CurDunChannelID = 5;
        CSPlayer.Instance.CurChatChannelID = 5;
        CSLocalMapViewController.Instance.SelectObectID = 77;
        // Leaving the dungeon resets the chat channel to 0 and clears the map selection only when
        // chat was on that dungeon's channel; on channel 8 it stays unchanged.
        mgr.CurDunChannelID = 0;
        Assert.Equal(0, CSPlayer.Instance.CurChatChannelID);
        Assert.Equal(0, CSLocalMapViewController.Instance.SelectObectID);

        mgr.CurDunChannelID = 5;
        CSPlayer.Instance.CurChatChannelID = 8;
        mgr.CurDunChannelID = 0;
        Assert.Equal(8, CSPlayer.Instance.CurChatChannelID);
    }
}
