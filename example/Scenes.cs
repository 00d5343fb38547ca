/*
 * Builds the game's two scenes in code and starts a run on the menu. Start gives EngineHost the
 * table of build indexes and plays one frame. After that, EngineHost calls Menu or Level each time
 * that index loads, once it has destroyed the previous scene's objects. Both builders make bare
 * GameObjects through Make, hand them to the scene script's public fields, and set the opening
 * state: hidden panels, guns, level buttons and where the animals stand. Level also sets Player,
 * the point that the console screen measures distances from.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Unity's part of the game: the menu scene (build index 1) and the level scene (2), built in code
/// from the objects that MainManu's and GameManager's fields name.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// A frame is a thirtieth of a second, so wait 1 plays 30 frames and wait 0.1 rounds to 3.
    /// </summary>
    public const float FrameSeconds = 1f / 30;

    /// <summary>
    /// Set only when Level runs; on the menu it still names the last level's destroyed player, or
    /// is null before any level has loaded.
    /// </summary>
    public static Transform Player;

    /// <summary>Starts a new run on the menu scene and plays its first frame.</summary>
    public static void Start()
    {
        // Index 1 is the menu and 2 the level; EngineHost.Start also empties PlayerPrefs, so each
        // call begins a fresh run.
        EngineHost.Start(new Dictionary<int, Action> { { 1, Menu }, { 2, Level } }, 1);
        // This frame runs each script's Start before the first screen is printed.
        EngineHost.Frame(FrameSeconds);
    }

    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        GameObject made = new GameObject(name);
        made.transform.parent = parent;
        made.SetActive(active);
        return made;
    }

    /// <summary>
    /// While a scene loads, AddComponent holds Awake back until the whole scene is built, so the
    /// builders can fill a component's fields before its Awake runs.
    /// </summary>
    static T Make<T>(string name, Transform parent = null) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    static void Menu()
    {
        MainManu menu = Make<MainManu>("MainManu");
        menu.MainPanal = Make("MainPanal");
        // Every panel but MainPanal starts hidden.
        menu.GunSelectionPanal = Make("GunSelectionPanal", null, false);
        menu.LevalSelectionPanal = Make("LevalSelectionPanal", null, false);
        menu.SettingPanal = Make("SettingPanal", null, false);
        menu.QuitPanal = Make("QuitPanal", null, false);
        menu.LodingPanal = Make("LodingPanal", null, false);
        // soundon is active itself but stays hidden along with SettingPanal until that panel
        // shows.
        menu.soundon = Make("soundon", menu.SettingPanal.transform);
        menu.soundoff = Make("soundoff", menu.SettingPanal.transform, false);
        menu.TotalCoins = Make<Text>("TotalCoins");
        Transform shop = menu.GunSelectionPanal.transform;
        menu.Guns = new GameObject[6];
        for (int i = 0; i < menu.Guns.Length; i++)
        {
            // Of the six guns, only Gun1 starts shown.
            menu.Guns[i] = Make("Gun" + (i + 1), shop, i == 0);
        }
        menu.GunPrice = Make<Text>("GunPrice", shop);
        menu.NextBtn = Make("NextBtn", shop);
        menu.Lock = Make("Lock", shop);
        menu.BuyBtn = Make("BuyBtn", shop);
        menu.LevelsButton = new Button[10];
        for (int i = 0; i < menu.LevelsButton.Length; i++)
        {
            menu.LevelsButton[i] = Make<Button>("Level" + i, menu.LevalSelectionPanal.transform);
        }
        Make<AudioSource>("MenuMusic");
    }

    static void Level()
    {
        GameManager game = Make<GameManager>("GameManager");
        game.CompletPanal = Make("CompletPanal", null, false);
        game.FailPanal = Make("FailPanal", null, false);
        game.PusePanal = Make("PusePanal", null, false);
        game.NoticPanal = Make("NoticPanal", null, false);
        game.NoticPanal1 = Make("NoticPanal1", null, false);
        game.NoticPanal2 = Make("NoticPanal2", null, false);
        game.NoticPanal3 = Make("NoticPanal3", null, false);
        game.HealthBar = Make<Slider>("HealthBar");
        game.HealthBar.value = 100;
        game.Timer = Make<Text>("Timer");
        game.TimeLeft = 120;
        game.AnimalCountText = Make<Text>("AnimalCountText");
        game.Coins = Make<Text>("Coins");
        Make<AudioSource>("Music");
        Make<AudioSource>("GunSound");
        Player = Make("Player").transform;
        // The waypoints sit at the corners of a square, with x from -20 to 20 and z from 40 to 80.
        GameObject[] wayPoints = { Point(-20, 40), Point(20, 40), Point(20, 80), Point(-20, 80) };
        game.LevelsEnemy = new GameObject[10];
        for (int i = 0; i < game.LevelsEnemy.Length; i++)
        {
            game.LevelsEnemy[i] = Make("Level" + i + "Enemy");
            for (int j = 0; j < 11; j++)
            {
                // Each group gets eleven animals in a row at z 40, with x = 10j - 50 running from
                // -50 to 50; AnimalNo cycles 1, 2, 3, so Animal4 gets 2.
                NaveMoveTarget animal = Animal("Animal" + j, game.LevelsEnemy[i].transform, new Vector3(10 * j - 50, 0, 40), j % 3 + 1, Player, wayPoints);
                animal.IsAttack = j % 2 == 0;
                animal.EffictAttack = j == 1;
            }
        }
        // Group 6 alone gets a twelfth animal, Save, at z 20, between the row and the player at
        // the origin.
        NaveMoveTarget civilian = Animal("Save", game.LevelsEnemy[6].transform, new Vector3(0, 0, 20), 1, Player, wayPoints);
        game.civilinTarget = civilian.transform;
        game.DinoPosition = new[] { Point(30, 20), Point(-30, 20), Point(0, 50), Point(0, -10) };
        // Its inactive Prefabs parent keeps the lion out of the frame loop and out of
        // Program.Animals; its target is the civilian and its waypoints are the DinoPosition
        // points.
        NaveMoveTarget lion = Animal("Lion", Make("Prefabs", null, false).transform, new Vector3(0, 0, 0), 3, game.civilinTarget, game.DinoPosition);
        lion.IsLion = true;
        lion.Attack = true;
        game.Animals = new[] { lion.gameObject };
    }

    static GameObject Point(float x, float z)
    {
        GameObject point = new GameObject("Point");
        point.transform.position = new Vector3(x, 0, z);
        return point;
    }

    /// <summary>An animal with its agent, clips, a blood effect, and a head part that forwards Attack.</summary>
    static NaveMoveTarget Animal(string name, Transform parent, Vector3 position, int animalNo, Transform target, GameObject[] wayPoints)
    {
        NaveMoveTarget animal = Make<NaveMoveTarget>(name, parent);
        animal.transform.position = position;
        animal.gameObject.AddComponent<NavMeshAgent>();
        animal.animCntrlr = animal.gameObject.AddComponent<Animation>();
        // Blood is added before Head, so Blood is child 0 and Head is child 1, which the tests
        // reach with GetChild(1).
        animal.Blood = Make("Blood", animal.transform, false);
        NaveMoveTarget head = Make<NaveMoveTarget>("Head", animal.transform);
        // IsChild keeps the head out of Program.Animals; the head shares the body's Animation
        // component.
        head.IsChild = true;
        head.animCntrlr = animal.animCntrlr;
        animal.TargetPoint.Add(target.gameObject);
        animal.WayPoint = wayPoints;
        animal.AnimalNo = animalNo;
        animal.health = 100;
        animal.QuaterSpeed = 5;
        return animal;
    }
}
