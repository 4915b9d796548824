/*
 * The host's part, and no more: plays the engine (screen, pointer, game objects), the game server
 * (the GameServer stand-in reads what the client sends and builds the replies from sample values)
 * and the client's packet layer (hands them to the managers' arrival calls), printing each result.
 * Usage: dotnet run --project example [-- HOST PORT]   (localhost and a free port by default)
 */
using System;
using System.Collections.Generic;
using SGNetwork;
using SGShared;
using UnityEngine;

/// <summary>
/// Runs each part in turn against one GameServer on the loopback. The managers, the engine values
/// and the input lists are all static or singletons, so anything set in one part stays set for the
/// parts after it, including the AID, the phone flag, the touch and the board.
/// </summary>
public class Program
{
    #region 엔진
    static void DragIcon()
    {
        // The 100x50 window on this 800x600 screen can sit at x 0 to 700 and y 0 to 550 before
        // CheckLocation pulls it back.
        Screen.width = 800;
        Screen.height = 600;
        GameObject icon = new GameObject();
        BitWindow window = icon.AddComponent<BitForm>().SingleWindow;
        window.size = new Vector2(100, 50);
        CSDragIconController controller = icon.AddComponent<CSDragIconController>();

        // The mouse y counts up from the bottom and the window y counts down from the top, so 590
        // becomes 600-590=10. The x of 790 would push the 100-wide window off the screen, so it is
        // pulled back to 700, which gives (700, 10).
        Input.mousePosition = new Vector3(790, 590, 0);
        controller.InitByMousePosition();
        Console.WriteLine("drag icon, PC mouse (790, 590): window at (" + window.position.x + ", " + window.position.y + ")");

        // On a phone the first touch is used instead of the mouse point, which stays at (790,
        // 590). The touch at (200, 500) gives (200, 100).
        Application.isMobilePlatform = true;
        Touch touch = new Touch();
        touch.position = new Vector2(200, 500);
        Input.touches.Add(touch);
        controller.InitByMousePosition();
        Console.WriteLine("drag icon, phone touch (200, 500): window at (" + window.position.x + ", " + window.position.y + ")");
    }
    #endregion

    #region 패킷 층
    /// <summary>
    /// The first call accepts the client's connection, and each call blocks until a whole packet
    /// has arrived. The body is printed as hex bytes joined by dashes.
    /// </summary>
    static void PrintRead(GameServer server)
    {
        PacketCommandID commandID;
        byte[] body = server.ReadPacket(out commandID);
        Console.WriteLine("server read " + commandID + ": " + BitConverter.ToString(body));
    }
    #endregion

    #region 천하제, 자유진영전
    static void CheonhaRaid(GameServer server)
    {
        // Each request is read back right after it is sent. The true flag is what lets the reply
        // that arrives later open the hall-of-fame window.
        CSCheonhaRaid.Instance.RequestInfo(true);
        PrintRead(server);
        CSCheonhaRaid.Instance.RequestAttack();
        PrintRead(server);

        int length;
        // The layout is the same as the one the tests check. It starts with my best 900, my rank 2
        // and round 7. Then come 2 entries, each a rank, an AID, one more number, a best, a name
        // and a guild. Then there is one leader value per entry, in entry order. Last come 2
        // reward tiers, each a first rank, a last rank and a count, here 1-1 with 5 and 2-10 with
        // 3.
        byte[] buffer = GameServer.Reply(out length, 900, 2, 7, 2,
            1, 2000000000001L, 80, 1200, "천하무적", "청룡",
            2, 1234567890123L, 75, 900, "Hero", "Tiger",
            2000000000001L, 1234567890123L,
            2, 1, 1, 5, 2, 10, 3);
        CSCheonhaRaid.Instance.OnArrivedInfo(length, buffer);

        // The window shows as open because the last RequestInfo asked for it with true.
        CSCheonhaRaid board = CSCheonhaRaid.Instance;
        Console.WriteLine("hall of fame: best " + board.MyBest + ", rank " + board.MyRank + ", round " + board.Round
            + ", window open " + SMGUIManager.GUIManager.Instance.IsOpenCheonhaRaid());
        foreach (CSCheonhaRaid.Entry e in board.GetList())
            Console.WriteLine("  #" + e.Rank + " " + e.Name + " [" + e.GuildName + "] AID " + e.AID + " best " + e.Best + " leader " + e.LeaderCmd);
        foreach (CSCheonhaRaid.RewardTier tier in board.GetRewardTiers())
            Console.WriteLine("  reward ranks " + tier.RankFrom + "-" + tier.RankTo + ": " + tier.Count);
    }

    static void FreeWar(GameServer server)
    {
        CSFreeWar freeWar = CSFreeWar.Instance;
        int length;
        byte[] buffer = GameServer.Reply(out length, 3, 100, 5, 300, 4, 200);
        freeWar.ParseFreeWarBasicInfo(length, buffer);
        buffer = GameServer.Reply(out length,
            5, 1001, 50, 5, 1, 2, 60, 0, 1,
            5, 1002, 70, 7, 0, 1, 65, 0, 1,
            5, 1003, 10, 1, 6, 3, 40, 0, 2);
        freeWar.ParseFreeWarUserInfoRankList(length, buffer);
        // The newest basic number is the key that FindFreeWarBasicInfo looks up for the top-2
        // AIDs, so both replies must be parsed first.
        long latest = freeWar.GetLatestFreeWarBasicNumber();
        Console.WriteLine("free wars, newest first: " + string.Join(", ", freeWar.GetFreeWarBasicList())
            + "; top 2 of " + latest + ": " + string.Join(", ", freeWar.FindFreeWarBasicInfo(latest).GetFreeWarOneUserAIDList(2)));

        // These calls fill one global value and one value of player 0, which is the player's own
        // table and is made on first ask. This is what the server's data packets would do; an id
        // that was never set reads as 0.
        SGShared.PlayerData.GlobalInfo.Instance.SetData(20016L, 1);
        CSPlayer.Instance.GetPlayerInfo(0).SetPlayerNormalData(21039L, 0);
        Console.WriteLine("free-war button: " + freeWar.GetAnimationName(true) + " / " + freeWar.GetAnimationName(false));

        buffer = GameServer.Reply(out length,
            2, 3000000000L, 11, 4, 1, 80, 9, 500, "강감찬",
            1, 3000000001L, 12, 6, 0, 95, 9, 500, "이순신",
            1, 3000000002L, 11, 3, 2, 40, 7, 400, "Old");
        freeWar.OnArrivedSharedFreeWarUserInfo(length, buffer);
        // The request carries the newest shared free-war number. The rows printed afterwards come
        // from RankDetailViewController, which holds at most 10 participants of that free war in
        // rank order and holds none when no shared free war is known.
        freeWar.Request_ShareFreewarRanking(freeWar.GetLatestShareFreeWarBasicNumber());
        PrintRead(server);
        freeWar.Receive_ShareFreewarRanking();
        Console.WriteLine("shared tab, free war " + freeWar.GetLatestShareFreeWarBasicNumber() + ":");
        foreach (CSFreeWar.FreeWarOneUserInfo row in RankDetailViewController.Instance.GetShareFreewarRows())
            Console.WriteLine("  #" + row.order + " " + row.name + " AID " + row.aid + " server " + row.serverID + " points " + row.gainpoint);
    }
    #endregion

    #region 던전 방
    static void DungeonRooms()
    {
        CSDungeonChannelMgr mgr = CSDungeonChannelMgr.Instance;
        // The twelve channel IDs are given out of order. Channel 7 is led by the player and each
        // other channel by 500 plus its ID. As a result CheckDunTroop is true only for 7, and for
        // 18 once the player is listed as its member.
        long[] channelIDs = new long[] { 12, 3, 25, 7, 1, 18, 9, 30, 4, 15, 21, 2 };
        foreach (long channelID in channelIDs)
        {
            CSDungeonChannelMgr.DunChannelInfo info = new CSDungeonChannelMgr.DunChannelInfo();
            info.channelID = channelID;
            info.LeaderAID = channelID == 7 ? CSPlayer.Instance.GetAID() : 500 + channelID;
            mgr.AddChannelInfo_Dun(info);
        }
        VarDataPair member = new VarDataPair();
        member.Value = CSPlayer.Instance.GetAID();
        mgr.UpdateDunUserList(new List<VarDataPair> { member }, 18);

        // RPT_Current keeps the page as it is. RPT_Next steps forward only while the current page
        // is below the last one.
        Console.WriteLine("rooms page 1: " + string.Join(", ", mgr.GetDunChannelList(PageDataInven.RequestPageType.RPT_Current)));
        Console.WriteLine("rooms page 2: " + string.Join(", ", mgr.GetDunChannelList(PageDataInven.RequestPageType.RPT_Next)));
        SMGUIManager.GUIManager.Instance.Set5524_TGL_RoomCheckBox(true);
        // RPT_Prev steps back from the page that RPT_Next reached. It never goes below page 1.
        Console.WriteLine("rooms page 1, my rooms only: " + string.Join(", ", mgr.GetDunChannelList(PageDataInven.RequestPageType.RPT_Prev)));

        mgr.CurDunChannelID = 18;
        CSPlayer.Instance.CurChatChannelID = 18;
        CSLocalMapViewController.Instance.SelectObectID = 77;
        Console.WriteLine("in channel " + mgr.CurDunChannelID + ": chat " + CSPlayer.Instance.CurChatChannelID + ", map selection " + CSLocalMapViewController.Instance.SelectObectID);
        // Setting the channel back to 0 stands for leaving it. The next line shows what the chat
        // channel and the map selection hold afterwards.
        mgr.CurDunChannelID = 0;
        Console.WriteLine("left: chat " + CSPlayer.Instance.CurChatChannelID + ", map selection " + CSLocalMapViewController.Instance.SelectObectID);
    }
    #endregion

    public static void Main(string[] args)
    {
        string host = args.Length > 0 ? args[0] : "localhost";
        // Port 0 lets the system pick a free port, and Port reads back the one that was bound. The
        // listener is on the loopback only, so HOST has to resolve to this machine.
        GameServer server = new GameServer(args.Length > 1 ? int.Parse(args[1]) : 0);
        CSGameConnector.Instance.Connect(host, server.Port);
        // The AID is set before any request, because each request sends it and the room leaders
        // are compared with it.
        CSPlayer.Instance.SetAID(1234567890123L);

        DragIcon();
        CheonhaRaid(server);
        FreeWar(server);
        DungeonRooms();
    }
}
