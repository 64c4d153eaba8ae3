/*
 * Checks that the tables shipped with the game load into their caches when a session starts, and
 * that the gamer's state stays in step with the server. Each test first starts a session and
 * reaches the town, then reads the static caches (SourceCache, LocalCache) and the HUD's labels.
 * Because those caches are static, the campaign test swaps in its own CampaignSource rows through
 * Renew and puts the shipped rows back afterwards. Counter reads one of the HUD's value labels by
 * its value type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Destiny.Framework;
using Destiny.Game;
using GameServer;
using Xunit;

// The tables loaded at the start and the gamer's state kept in step with the server.
[Collection("Engine")]
public class TablesAndGamerStateTests
{
    // Once the start has reached the town, every table holds the rows shipped in src/Resources/Tables, one the
    // loader reads without rows is empty, and what is built from them is there: the HUD's experience bar reads the
    // gamer's curve (level 12 starts at 330 of it, level 13 at 390).
    [Fact]
    public void TheTablesLoadAtTheStartAndTheHudReadsThem()
    {
        GameSession.EnterTown();

        // Climbs four directories from the test output folder to reach src/Resources/Tables.
        string tables = Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..", "src", "Resources", "Tables");
        Type[] sources = typeof(ISource).Assembly.GetTypes();
        foreach (string file in Directory.GetFiles(tables, "*.json"))
        {
            // Single throws unless exactly one ISource type is named after the file, so every JSON
            // file must match one source type.
            Type table = sources.Single(t => t.Name == Path.GetFileNameWithoutExtension(file) && typeof(ISource).IsAssignableFrom(t));
            // SourceCache is generic, so it is closed over the found type by reflection and its
            // static parameterless GetSourceList is invoked; the result is cast to IList only so
            // its rows can be counted.
            var rows = (IList)typeof(SourceCache<>).MakeGenericType(table).GetMethod("GetSourceList", Type.EmptyTypes).Invoke(null, null);
            // The file's root must be a JSON array, or GetArrayLength throws; its length must
            // equal the number of cached rows.
            Assert.Equal(JsonDocument.Parse(File.ReadAllText(file)).RootElement.GetArrayLength(), rows.Count);
        }
        Assert.Empty(SourceCache<BattleStatusSource>.GetSourceList());
        Assert.Equal("Knight", SourceCache<HeroSource>.GetSource(1).Name);
        // The 60 is the width of level 12, from 330 up to 390.
        Assert.Equal("10/60", WindowManager.GamerInfoContent.pbGamerExp.Label.text);
    }

    // The next campaign after one cleared: the first campaign requiring it that is not always open.
    [Fact]
    public void EachCampaignLeadsToTheFirstThatRequiresIt()
    {
        GameSession.EnterTown();
        List<CampaignSource> shipped = SourceCache<CampaignSource>.GetSourceList();
        // Campaign 1 is required by 2, 3 and 4. Campaign 2 is skipped because it is always open,
        // so 1 leads to 3. Only 5 requires 3, so 3 leads to 5. No campaign requires 2, 4 or 5, so
        // they have no entry.
        Renew(new CampaignSource { CampaignID = 1 }, new CampaignSource { CampaignID = 2, RequireCampaignID = 1, IsAlways = true },
            new CampaignSource { CampaignID = 3, RequireCampaignID = 1 }, new CampaignSource { CampaignID = 4, RequireCampaignID = 1 },
            new CampaignSource { CampaignID = 5, RequireCampaignID = 3 });
        try
        {
            Assert.Equal(new Dictionary<int, int> { { 1, 3 }, { 3, 5 } }, LocalCache.HashNextCampaigns);
        }
        finally
        {
            // Later tests share these static caches, so the shipped rows go back even when the
            // assertion fails.
            Renew(shipped.ToArray());
        }
    }

    /// <summary>
    /// Rows are keyed by CampaignID, and ToDictionary throws on a duplicate ID. FixedCampaignData
    /// then rebuilds the derived campaign data that HashNextCampaigns is read from.
    /// </summary>
    static void Renew(params CampaignSource[] campaigns)
    {
        SourceCache<CampaignSource>.RemoveAll();
        SourceCache<CampaignSource>.InitializeSourceTable(campaigns.ToDictionary(c => c.CampaignID));
        FixDataManager.FixedCampaignData();
    }

    // What the account holds comes with the gamer's info at login, into LocalCache.Gamer and onto the HUD; the
    // server's pushes then change both.
    [Fact]
    public void TheGamersStateAndItsPushesReachTheCacheAndTheHud()
    {
        GameSession.Start();
        // Reuses the account if an earlier run registered it, and otherwise creates it.
        Account account = GameSession.Server.State.Find("keeper") ?? GameSession.Server.State.Register("keeper", "secret");
        account.GamerID = System.Guid.NewGuid().ToString();
        account.GamerName = "Keeper";
        account.HasCreated = true;
        account.Level = 12;
        account.Exp = 340;
        account.Money = 5000;
        account.RMB = 70;
        account.Energy = 40;
        account.Fighting = 1234;
        account.VIPData.Level = 3;
        account.Heroes = new List<Hero> { new Hero { HeroID = 1, Level = 5 } };
        account.Items = new List<Item> { new Item(501, 2) };
        account.FormationList.Add(new Formation { Type = FormationType.Normal, HeroList = new List<int> { 1 } });
        account.GroupList.Add(new FormationGroup { GroupID = 2 });
        account.PetData.PetList.Add(new Pet { PetID = 7 });
        // Logs in only after the account is filled, so the gamer info sent at login carries these
        // values.
        GameSession.EnterTown("keeper");

        GamerInfoContent hud = WindowManager.GamerInfoContent;
        Assert.Equal(1, LocalCache.Gamer.HeroList.Single().HeroID);
        Assert.Equal(2, LocalCache.Gamer.ItemList.Single(i => i.ItemID == 501).Number);
        Assert.Equal(new List<int> { 1 }, LocalCache.Gamer.FormationList.Single().HeroList);
        Assert.Equal(2, LocalCache.Gamer.GroupList.Single().GroupID);
        Assert.Equal(7, LocalCache.Gamer.PetData.PetList.Single().PetID);
        Assert.Equal("3", hud.txtVipLevel.text);
        Assert.Equal("1234", hud.txtFighting.text);
        Assert.Equal("12", hud.LevelTxt.text);
        Assert.Equal("5,000", Counter(hud, GameValueType.Money));
        Assert.Equal("70", Counter(hud, GameValueType.RMB));

        // Expected after these pushes: money 5000+300=5300, RMB 70−20=50, item 501 2+1=3, item 502
        // 0+4=4, level 13, energy 25, and a second hero.
        GameSession.Server.Push(account,
            Server.DepositGain(account, DepositType.Unknown, GameValueType.Money, 300, new List<Item> { new Item(501, 1), new Item(502, 4) }),
            Server.DepositPay(account, DepositType.Unknown, GameValueType.RMB, 20, new List<Item>()),
            Server.GainExp(account, 13, 400),
            Server.EnergyChange(account, 25, 15),
            Server.HeroAdd(account, new Hero { HeroID = 2 }, DepositType.Unknown));
        // Waits for the hero count before the other values are read.
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.HeroList.Count == 2));
        Assert.Equal(5300, LocalCache.Gamer.Money);
        Assert.Equal(new[] { 3, 4 }, new[] { 501, 502 }.Select(id => LocalCache.Gamer.ItemList.Single(i => i.ItemID == id).Number));
        Assert.Equal(13, LocalCache.Gamer.Level);
        Assert.Equal(25, LocalCache.Gamer.Energy);
        Assert.Equal("5,300", Counter(hud, GameValueType.Money));
        Assert.Equal("50", Counter(hud, GameValueType.RMB));
        Assert.Contains("25", Counter(hud, GameValueType.Energy));
        Assert.Equal("13", hud.LevelTxt.text);
        // The push helpers change the server-side account as well as the client's cache.
        Assert.Equal(5300, account.Money);
        Assert.Equal(3, account.Items.Find(i => i.ItemID == 501).Number);
    }

    // Back from the background the client asks the server's time again (DataListener) and keeps it (GamerDispatcher).
    [Fact]
    public void BackFromTheBackgroundTheServerTimeIsTakenAgain()
    {
        GameSession.EnterTown();
        // Cleared so the wait below passes only once a fresh server time has been stored.
        LocalCache.ServerDateTime = DateTime.MinValue;
        // A pause followed by a resume acts as a trip to the background and back.
        UnityEngine.EngineHost.SendApplicationPause(true);
        UnityEngine.EngineHost.SendApplicationPause(false);
        Assert.True(Player.RunUntil(() => LocalCache.ServerDateTime > DateTime.Now.AddMinutes(-1)));
    }

    static string Counter(GamerInfoContent hud, GameValueType type)
    {
        // Find returns null when the HUD shows no value of that type, and reading its label then
        // throws.
        return hud.ValueList.Find(value => value.Type == type).ValueLabel.text;
    }
}
