/*
 * Registers the game's two scene builders with Engine and builds the main scene in code. Scene 0
 * holds one object carrying Attention; scene 1 is BuildMain, which makes the hidden templates the
 * scripts copy (three heroes, two floor styles, a base, a roof with its chest, effects), the
 * canvas with its boxes, and the world objects, storing each in a GameManager field. Make, Add and
 * Hidden are the helpers every step goes through. Engine runs a builder with waking held back, so
 * no Awake runs until BuildMain returns and fields can be filled in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using MelraTo.ThirdPersonSystem;
using MelraTo.ThirdPersonSystem.ClimbingSystem;

/// <summary>
/// The game's two scenes, built as the engine would load them: blank placeholders with only the
/// components and children that the scripts look up. The assets that the scripts copy (heroes,
/// floors, roof, effects) sit under an inactive "Prefabs" object.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Layer 15 is given the name "Character"; each hero template below is put on that layer.
        LayerMask.names["Character"] = 15;
        Engine.scenes[0] = () => Make("Attention", null, typeof(Attention));
        Engine.scenes[1] = BuildMain;
    }

    static GameObject Make(string name, GameObject parent, params Type[] components)
    {
        GameObject o = new GameObject(name);
        // A null parent leaves the object at the root; false keeps its local position as given.
        o.transform.SetParent(parent?.transform, false);
        foreach (Type type in components)
        {
            o.AddComponent(type);
        }
        return o;
    }

    /// <summary>
    /// Makes a new child named name holding only T and returns that component, not the object.
    /// </summary>
    static T Add<T>(string name, GameObject parent) where T : Component => Make(name, parent, typeof(T)).GetComponent<T>();

    static GameObject Hidden(GameObject o)
    {
        o.SetActive(false);
        return o;
    }

    static void BuildMain()
    {
        // Templates live under this inactive object, so their scripts neither wake nor update; a
        // copy keeps its own activeSelf, so a copied hero placed elsewhere is active.
        GameObject prefabs = Hidden(Make("Prefabs", null));
        GameObject canvas = Make("Canvas", null, typeof(CanvasHelper));
        GameManager gm = Add<GameManager>("GameManager", null);

        gm.listCharacters = new List<GameObject>();
        // Three heroes with id 0, 1, 2 matching their list index and costs 0, 300 and 600.
        for (int i = 0; i < 3; i++)
        {
            GameObject hero = Make("Hero", prefabs, typeof(Characters), typeof(Rigidbody), typeof(Collider), typeof(Animator),
                typeof(AnimatorManager), typeof(UnityInputManager), typeof(Locomotion), typeof(JumpAbility), typeof(FallAbility),
                typeof(ThirdPersonSystem), typeof(ClimbingAbility), typeof(ClimbLadderAbility));
            hero.layer = 15;
            Characters character = hero.GetComponent<Characters>();
            character.id = i;
            character.cost = 300 * i;
            character.icon = new Sprite { name = "Icon" + i };
            // The model is a separate object under Prefabs, not a child of the hero.
            character.model = Make("Model" + i, prefabs);
            gm.listCharacters.Add(hero);
        }

        gm.listFloors = new List<ListFloors>();
        gm.listMat = new List<ListMaterials>();
        // Both lists are filled in the same loop, so listFloors[s] and listMat[s] belong to the
        // same style s; each style gets two floor templates, its own hidden terrain, a background
        // clip and two material pairs.
        for (int style = 0; style < 2; style++)
        {
            Transform terrain = Hidden(Make("Terrain" + style, null)).transform;
            gm.listFloors.Add(new ListFloors(new List<GameObject> { Floor("FloorA", prefabs), Floor("FloorB", prefabs) }, terrain, new AudioClip { name = "Background" + style }));
            gm.listMat.Add(new ListMaterials(new List<ListStyleBuilding> { new ListStyleBuilding(new Material(), new Material()), new ListStyleBuilding(new Material(), new Material()) }));
        }

        gm.floor = Make("Base", prefabs, typeof(FirstFloor));
        gm.floor.GetComponent<FirstFloor>().matBuilding = new List<Renderer> { Add<Renderer>("Building", gm.floor) };
        gm.roof = Make("Roof", prefabs, typeof(CollRoof), typeof(Collider));
        Floors roofFloor = gm.roof.AddComponent<Floors>();
        roofFloor.height = 4f;
        roofFloor.matBuilding = new List<Renderer> { Add<Renderer>("Building", gm.roof) };
        // The chest is a child of the roof at local (4, 1, 2), so copying the roof copies the
        // chest, and the two myChest fields, which point inside the roof, are repointed to the
        // copied chest.
        GameObject chest = Make("Chest", gm.roof, typeof(CollFinal), typeof(Collider), typeof(Animator), typeof(PlayAudio));
        chest.transform.localPosition = new Vector3(4f, 1f, 2f);
        gm.roof.GetComponent<CollRoof>().myChest = chest;
        chest.GetComponent<CollFinal>().myChest = chest;
        gm.effectArrow = Make("EffectArrow", prefabs);
        gm.effectObstacle = Make("EffectObstacle", prefabs);

        gm.containFloor = Make("Tower", null);
        GameObject failHolder = Make("CheckFailHolder", null);
        gm.checkFail = Make("CheckFail", failHolder, typeof(CheckFail), typeof(Collider));
        // myParent holds the holder, not CheckFail itself.
        gm.checkFail.GetComponent<CheckFail>().myParent = failHolder;
        gm.containCamera = Make("CameraHolder", null, typeof(CameraFollower), typeof(Animator));
        gm.containCamera.transform.position = new Vector3(0f, 5f, -16.8f);
        // The holder starts at (0, 5, -16.8) while the follower keeps (0, 4, -12) as its offset.
        gm.containCamera.GetComponent<CameraFollower>().offset = new Vector3(0f, 4f, -12f);
        // Tagged MainCamera, the tag Unity's Camera.main looks up.
        Make("Main Camera", gm.containCamera, typeof(Camera)).tag = "MainCamera";

        // Every box is a hidden child of the canvas with an Animator and DisableMe added after the
        // components passed in.
        GameObject Box(string name, params Type[] components) => Hidden(Make(name, canvas, components.Concat(new[] { typeof(Animator), typeof(DisableMe) }).ToArray()));
        gm.boxLoading = Box("BoxLoading", typeof(BoxLoadLevel));
        gm.boxLoading.GetComponent<BoxLoadLevel>().myProcess = Add<Image>("Process", gm.boxLoading);
        gm.boxGameOver = Box("BoxGameOver");
        gm.boxGameWin = Box("BoxGameWin");
        gm.boxCoinStore = Box("BoxCoinStore", typeof(BoxCoinStore));
        gm.boxExitGame = Box("BoxExitGame");
        gm.boxQuitGame = Box("BoxQuitGame");

        gm.boxLevelList = Box("BoxLevelList", typeof(BoxLevelList));
        BoxLevelList levelList = gm.boxLevelList.GetComponent<BoxLevelList>();
        levelList.listLevel = Make("List", gm.boxLevelList);
        // One ItemLevel template, with a Frame image and a Number text, sits under List.
        GameObject itemLevel = Make("ItemLevel", levelList.listLevel, typeof(ButtonLevel));
        Add<Image>("Frame", itemLevel);
        Add<Text>("Number", itemLevel);
        levelList.textPage = Add<Text>("Page", gm.boxLevelList);

        gm.boxHeroStore = Box("BoxHeroStore", typeof(BoxHeroStore));
        BoxHeroStore heroStore = gm.boxHeroStore.GetComponent<BoxHeroStore>();
        heroStore.listHeros = Make("List", gm.boxHeroStore);
        // One ItemHero template with Icon and Border images and a Selected child.
        GameObject itemHero = Make("ItemHero", heroStore.listHeros, typeof(ButtonHero));
        Add<Image>("Icon", itemHero);
        Add<Image>("Border", itemHero);
        Make("Selected", itemHero);
        heroStore.containShow = Make("Show", gm.boxHeroStore);
        heroStore.buttonCost = Make("ButtonCost", gm.boxHeroStore);
        // ButtonCost gets three children, Select, Price and Video, each holding a Text child named
        // Text.
        foreach (string button in new[] { "Select", "Price", "Video" })
        {
            Add<Text>("Text", Make(button, heroStore.buttonCost));
        }
        heroStore.Msg = Make("Msg", gm.boxHeroStore);
        heroStore.borderNormal = new Color(1f, 1f, 1f);
        // Border colours: white when normal, (1, 0.8, 0) when selected.
        heroStore.borderSelected = new Color(1f, 0.8f, 0f);

        // Fills GameManager's public audio fields by type: each AudioSource field gets its own
        // child named after the field, each AudioClip field a new clip carrying the field's name.
        foreach (FieldInfo field in typeof(GameManager).GetFields())
        {
            if (field.FieldType == typeof(AudioSource))
            {
                field.SetValue(gm, Add<AudioSource>(field.Name, gm.gameObject));
            }
            else if (field.FieldType == typeof(AudioClip))
            {
                field.SetValue(gm, new AudioClip { name = field.Name });
            }
        }
        // This must follow the loop, since audioBonus and audioPopUp are only set there; earlier,
        // the list would hold nulls.
        gm.listAudioEffect = new List<AudioClip> { gm.audioBonus, gm.audioPopUp };
        gm.topRightMenu = Make("TopRightMenu", canvas);
        // The swiper sits at the root, not under the canvas.
        gm.mySwiper = Add<SwipeController>("Swiper", null);
        gm.levelTextContain = Make("LevelText", canvas);
        gm.textLevel = Add<Text>("TextLevel", gm.levelTextContain);
        gm.textMeter = Add<Text>("TextMeter", canvas);
        gm.m_Coins = Add<Text>("Coins", canvas);
        gm.effectBonus = Make("EffectBonus", canvas);
        gm.guideFirstTime = Hidden(Make("Guide", canvas, typeof(DisableByTime)));
        gm.aniScene = Add<Animator>("PanelPlay", canvas);
        gm.particleUnlock = new List<ParticleSystem> { Add<ParticleSystem>("UnlockParticle", canvas) };

        Make("Ground", null, typeof(CollGround), typeof(Collider));
        Add<RotateSkyBox>("SkyBox", null).myMatSky = new Material();
        // The light's target is the camera holder.
        Add<RelativePosition>("Light", null).target = gm.containCamera.transform;
        CheckAudioInCam bird = Make("Bird", null, typeof(CheckAudioInCam), typeof(AudioSource), typeof(Renderer)).GetComponent<CheckAudioInCam>();
        // The bird's AudioSource and Renderer both come from its own object.
        bird.myAudio = bird.GetComponent<AudioSource>();
        bird.myRenderer = bird.GetComponent<Renderer>();
        Make("AdBanner", canvas, typeof(CheckBuyRemoveAd));
        Make("Popup", canvas, typeof(PlayAudio));
        Make("JumpButton", canvas, typeof(CommonOnScreenControl));
        GameObject debug = Make("Debug", null, typeof(DebugController));
        debug.tag = "Debug";
        debug.GetComponent<DebugController>().textDebug = Add<Text>("FPS", debug);
    }

    // A floor prefab with its renderers and a ledge holding an arrow and an obstacle.
    static GameObject Floor(string name, GameObject prefabs)
    {
        GameObject floor = Make(name, prefabs);
        Floors floors = floor.AddComponent<Floors>();
        floors.matBuilding = new List<Renderer> { Add<Renderer>("Building", floor) };
        floors.matGlass = new List<Renderer> { Add<Renderer>("Glass", floor) };
        floors.containLedge = Make("Ledges", floor);
        // Arrow at local (3, 4, -5) and obstacle at (-3, 6, -5), both relative to Ledges; each
        // Floor call makes its own set, so FloorA and FloorB do not share them.
        Make("Arrow", floors.containLedge, typeof(CollArrowUp), typeof(Collider)).transform.localPosition = new Vector3(3f, 4f, -5f);
        Make("Obstacle", floors.containLedge, typeof(CollObstacle), typeof(Collider)).transform.localPosition = new Vector3(-3f, 6f, -5f);
        return floor;
    }
}
