// The start: does the engine's part that the scene files would, then runs the game from its first scene, Splash.
// dotnet run --project host [-- loginHttpPort [userName password]]   or   [-- wz [userName]]   (the server stand-in runs apart: dotnet run --project stubs/GameServer)
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    // The scenes' root objects and their components, as the scene files hold them.
    public static void RegisterScenes()
    {
        EngineHost.AddSceneRoot("Splash", "Splash", root => root.GetComponent<Splash>().NextScene = "FirstLoad", typeof(Splash));
        // FirstLoad's white mask sits in its own panel, which the fade-in destroys; the login panels start hidden.
        EngineHost.AddSceneRoot("FirstLoad", "FirstLoad", root =>
        {
            FirstLoad firstLoad = root.GetComponent<FirstLoad>();
            Transform panel = new GameObject("WhiteMaskPanel").transform;
            panel.parent = root.transform;
            firstLoad.WhiteMask.transform.parent = panel;
            foreach (Component content in new Component[] { firstLoad.LoginContent, firstLoad.RegistContent,
                firstLoad.ServerListContent, firstLoad.LastLoginContent, firstLoad.UserNameContent, firstLoad.NoticeContent })
                content.gameObject.SetActive(false);
        }, typeof(FirstLoad));
        // The developer login scene: its screen.
        EngineHost.AddSceneRoot("wz", "wzContent", typeof(wzContent));
        // The battle scene: its control, and the side walls that bound the field.
        EngineHost.AddSceneRoot("Battle", "GameControl", typeof(Destiny.Game.CoreExecutor), typeof(Destiny.Game.GameControl));
        EngineHost.AddSceneRoot("Battle", "LeftWall");
        EngineHost.AddSceneRoot("Battle", "RightWall");
        // The tower holds one room a type that has a building (Prestige and Lottery have none), and no room's interface
        // open yet; its camera is the main one.
        EngineHost.AddSceneRoot("Tower", "Tower", root =>
        {
            TowerController tower = root.GetComponent<TowerController>();
            tower.towerCamera.tag = Tag.BLUR_CAMERA;
            UnityEngine.Object.DestroyImmediate(tower.OpenedUI.gameObject);
            foreach (TowerRoomType type in new[] { TowerRoomType.Smithy, TowerRoomType.Hotel, TowerRoomType.Academy, TowerRoomType.MoneyHouse,
                TowerRoomType.Hall, TowerRoomType.Canteen, TowerRoomType.Headquater, TowerRoomType.Shop, TowerRoomType.Airport })
            {
                TowerRoom room = new GameObject(type + "Room").AddComponent<TowerRoom>();
                room.transform.parent = tower.tower;
                room.Type = type;
                tower.listRoom.Add(room);
            }
        }, typeof(TowerController));
        // The zone's map holds the parents it finds by name and its camera, the main one, and no NPC or mark in action yet;
        // it finds its controller.
        EngineHost.AddSceneRoot("Zone", "Zone", root =>
        {
            ZoneContent map = root.GetComponent<ZoneController>().ZoneContent;
            map.CameraFollow.gameObject.AddComponent<Camera>().tag = Tag.BLUR_CAMERA;
            // The main camera, under the one that follows, looks down on the map and shows its units (MapNPC's labels
            // follow UCameras[1]).
            Camera main = new GameObject("Main Camera").AddComponent<Camera>();
            main.tag = Tag.MAIN_CAMERA;
            main.transform.parent = map.CameraFollow.transform;
            main.transform.localPosition = new Vector3(0, 20, 0);
            main.transform.localRotation = Quaternion.Euler(90, 0, 0);
            foreach (string path in new[] { "UnitList", "Navigation/AreaParent", "EffectParent", "EventList" })
            {
                Transform parent = map.transform;
                foreach (string name in path.Split('/'))
                {
                    Transform child = parent.Find(name) ?? new GameObject(name).transform;
                    child.parent = parent;
                    parent = child;
                }
            }
            UnityEngine.Object.DestroyImmediate(map.CurrentActionNPC.gameObject);
            UnityEngine.Object.DestroyImmediate(map.CurrentActionMark.gameObject);
            UnityEngine.Object.DestroyImmediate(map._controller.gameObject);
            // The player's input on the map sits on the map itself, where AddOperator would look for it.
            UnityEngine.Object.DestroyImmediate(map._ZoneOperator.gameObject);
            map._ZoneOperator = map.gameObject.AddComponent<ZoneOperator>();
            // The towns', a chest's and an NPC's places on the map, and the nodes of his escort's path.
            foreach (string tag in new[] { "Town1", "Town2", "Chest1", "NPC1", "Guard1", "Guard2" })
            {
                MapPositionTag town = new GameObject(tag).AddComponent<MapPositionTag>();
                town.PosTag = tag;
                town.transform.parent = map.transform;
            }
            map.transform.Find("NPC1").position = new Vector3(3, 0, 3);
        }, typeof(ZoneController));
        // The void tower's scene holds four floors in view, each with the spot of its action.
        EngineHost.AddSceneRoot("VoidScene", "VoidControl", root =>
        {
            VoidTower tower = root.GetComponent<VoidControl>().Tower;
            for (int i = 1; i <= 4; i++)
            {
                tower.ListFloor.Add(tower.transform.Find("Floor" + i).GetComponent<VoidTowerFloor>());
                VoidFloorAction action = tower.transform.Find("FloorAction" + i).GetComponent<VoidFloorAction>();
                action.Floor = i;
                tower.ListFloorAction.Add(action);
            }
        }, typeof(VoidControl));
        // The mijing crawl: its controller, and the main camera that follows the player.
        EngineHost.AddSceneRoot("MijingScene", "Main Camera", root => root.tag = Tag.MAIN_CAMERA, typeof(Camera), typeof(Destiny.Mijing.MijingCameraFollow));
        // The controller's UI and dialogue panel under its NGUI root, its card panel pointing back at it.
        Transform mijingNguiRoot = null;
        EngineHost.AddSceneRoot("MijingScene", "MijingControl", root =>
        {
            Destiny.Mijing.MijingController controller = root.GetComponent<Destiny.Mijing.MijingController>();
            mijingNguiRoot = new GameObject("NGUIRoot").transform;
            mijingNguiRoot.parent = root.transform;
            // The NGUI root's camera, which the heads' labels above the units are placed by.
            GameObject nguiCamera = new GameObject("Camera");
            nguiCamera.transform.parent = mijingNguiRoot;
            controller.nguiCamera = nguiCamera.AddComponent<Camera>();
            nguiCamera.AddComponent<UICamera>();
            controller.UIContent.transform.parent = mijingNguiRoot;
            // The units' UI root: the panels of the heads' labels and of the bubbles.
            Transform unitUIRoot = new GameObject("MijingUIRoot").transform;
            unitUIRoot.parent = root.transform;
            new GameObject("HPSliderPanel").transform.parent = unitUIRoot;
            new GameObject("BubblePanel").transform.parent = unitUIRoot;
            // The team panel of a monster's challengers: the places of the gamers (each with its wait label) and of the heroes.
            MijingTeamContent team = controller.UIContent.MyMijingTeamContent;
            team.listTransGamerOuter = new List<Transform>();
            team.listTransHeroOuter = new List<Transform>();
            for (int i = 1; i <= 3; i++)
            {
                Transform gamer = new GameObject("Gamer" + i).transform;
                gamer.parent = team.transform;
                new GameObject("Label_Wait").transform.parent = gamer;
                team.listTransGamerOuter.Add(gamer);
            }
            for (int i = 1; i <= 6; i++)
            {
                Transform hero = new GameObject("Hero" + i).transform;
                hero.parent = team.transform;
                team.listTransHeroOuter.Add(hero);
            }
            Destiny.Mijing.MijingPickCardContent pickCard = controller.UIContent.PickCardContent;
            // The card panel's three cards.
            pickCard.CardList = new List<MijingCardItem>();
            for (int i = 1; i <= 3; i++)
                pickCard.CardList.Add(pickCard.transform.Find("Card" + i).GetComponent<MijingCardItem>());
            UnityEngine.Object.DestroyImmediate(pickCard._controller.gameObject);
            pickCard._controller = controller;
            // The player's heroes at the top, as its prefab holds them (the first leads; another pressed is asked to lead):
            // the panel is made again while off, so that its Awake binds them.
            GameObject myHeroesObject = controller.UIContent.MyHeroContent.gameObject;
            UnityEngine.Object.DestroyImmediate(controller.UIContent.MyHeroContent);
            myHeroesObject.SetActive(false);
            Destiny.Mijing.MijingMyHeroContent myHeroes = myHeroesObject.AddComponent<Destiny.Mijing.MijingMyHeroContent>();
            for (int i = 1; i <= 4; i++)
                myHeroes.HeroList.Add(myHeroesObject.transform.Find("Hero" + i).GetComponent<Destiny.Mijing.MijingUIHPHero>());
            controller.UIContent.MyHeroContent = myHeroes;
            myHeroesObject.SetActive(true);
            // The invite panel's tabs (friends, guild) and its list's item, as its prefab binds them.
            InvitePlayerContent invite = controller.UIContent.inviteContent;
            invite.listTabs = new List<TabButtonBase>();
            for (int i = 0; i < 2; i++)
            {
                TabButtonBase tab = invite.transform.Find("Tab" + i).GetComponent<TabButtonBase>();
                tab.Value = i;
                tab.TabChangeAction = invite.OnTabChange;
                invite.listTabs.Add(tab);
            }
            UnityEngine.Object.DestroyImmediate(invite.GridOuter.ItemPrefab);
            invite.GridOuter.ItemPrefab = (GameObject)Resources.Load("UI/Components/MiJing/InvitePlayerItem", typeof(GameObject));
            invite.GridOuter.MaxDisplayItemNum = 10;
            // The result's own rank row: the sprite of its head icon, below the placeholders' depth.
            GamerAvatarIcon head = controller.UIContent.ResultContent.SelfRank.HeadIcon;
            head.AvatarIcon = new GameObject("AvatarIcon").AddComponent<UISprite>();
            head.AvatarIcon.transform.parent = head.transform;
        }, typeof(Destiny.Mijing.MijingController));
        // The player's taps in the crawl: on the ground to walk, on an item (door, chest, monster) to go to it.
        EngineHost.AddSceneRoot("MijingScene", "MijingOperation", typeof(Destiny.Mijing.MijingOperationController));
        EngineHost.AddSceneRoot("MijingScene", "DailogueContinuePanel", root => root.transform.parent = mijingNguiRoot,
            typeof(Destiny.Game.DialogueContinueController));
    }

    // Points the login flow at the server stand-in on this machine.
    public static void PointAtThisMachine(int httpPort)
    {
        LoginHelper.DebugLoginUrl = "http://127.0.0.1:" + httpPort + "/Login/Debug";
        LoginHelper.GlobalConfigUrl = "http://127.0.0.1:" + httpPort + "/global";
        wzContent.DefaultServerIP = "127.0.0.1";
    }

    public static void Main(string[] args)
    {
        // `-- wz [userName]`: the developer login screen instead, its GM login as that account (the tester by default).
        bool developer = args.Length > 0 && args[0] == "wz";
        PointAtThisMachine(args.Length > 0 && !developer ? int.Parse(args[0]) : 7000);
        RegisterScenes();
        SceneManager.LoadScene(developer ? "wz" : "Splash");
        bool loggingIn;
        if (developer)
        {
            wzContent screen = Player.DeveloperLoginScreen();
            screen.lb3.value = args.Length > 1 ? args[1] : "tester";
            loggingIn = Player.PressWired(screen.b);
        }
        else
            loggingIn = Player.LogIn(args.Length > 2 ? args[1] : "tester", args.Length > 2 ? args[2] : "secret");
        if (!loggingIn)
            Debug.LogError("The login screen did not reach the server list.");
        else if (Player.RunUntil(Player.InTown))
        {
            Debug.Log("In the town: " + LocalCache.Gamer.GamerName + ", level " + LocalCache.Gamer.Level);
            // A swipe across the town: the client log keeps it and sends it at the next login.
            Player.Drag(new Vector2(900, 360), new Vector2(300, 360));
        }
        EngineHost.RunUntilQuit();
    }
}
