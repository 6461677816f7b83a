/*
 * Builds the game's three scenes in code and registers them as Engine.Scenes 0 to 2: the menu, the
 * microwave choice and the game itself. Each builder makes objects through the small helpers at
 * the end, which create and parent a GameObject, attach Image, Button or Text, and give sprites
 * placeholder names. Engine.Load runs a builder with waking held back, so every field is wired
 * before any Awake runs. Objects passed to Engine.Prefab leave the scene and only serve as
 * templates that ObjectsSaver instantiates.
 */
using System.Collections.Generic;
using System.Linq;
using Calls;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's three scenes by build index, built in code with every field wired as the scene files
/// hold it, and blank placeholder art named as the scripts look it up.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Clearing first means repeated registration still leaves exactly three builders, at
        // indices 0, 1 and 2.
        Engine.Scenes.Clear();
        Engine.Scenes.AddRange(new System.Action[] { Menu, Choice, Game });
    }

    // Microwave i plays its sounds with NumericSnd i; item sounds are snd + numericIdle / numericBang.
    static readonly string[] Clips = new[] { "click", "click2", "pop1", "pop2" }
        .Concat(new[] { "Open", "Close", "on", "off", "burn", "idle" }.SelectMany(n => new[] { n + 0, n + 1 }))
        .Concat(Enumerable.Range(1, 4).Select(i => "snd" + i)).ToArray();

    static void Menu()
    {
        // The source list starts empty, and each clip is a bare AudioClip named from Clips, twenty
        // in all: 4 fixed names, 6 pairs and snd1 to snd4.
        var sound = new GameObject("SoundController").AddComponent<SoundController>();
        sound.src = new List<AudioSource>();
        sound.clip = Clips.Select(n => new AudioClip { name = n }).ToList();
        new GameObject("ShowUnityAd").AddComponent<ShowUnityAd>();
        new GameObject("NativeFeatues").AddComponent<NativeFeatues>();
        new GameObject("AdMobController").AddComponent<AdMobController>();
        var canvas = new GameObject("Canvas").transform;
        var menu = canvas.gameObject.AddComponent<MainMenuControll>();
        menu.bangImage = Img("Bang", canvas, "bang1");
        menu.bangImage.gameObject.SetActive(false);
        menu.twoSP = Sp("bang2");
        menu._Do = Btn("Play", canvas, "play");
        menu._More = Btn("More", canvas, "more");
        menu._PrivPolice = Btn("Privacy", canvas, "privacy");
        Label(menu._PrivPolice.transform, "PrivPolice");
    }

    static void Choice()
    {
        var canvas = new GameObject("Canvas").transform;
        for (int i = 0; i < 2; i++)
        {
            // Selector i gets numberBag i; only the second, i = 1, starts locked, and each gets
            // its own Lock image child.
            var selector = Img("Choice" + i, canvas, "microwave" + i).gameObject.AddComponent<Selector>();
            selector.numberBag = i;
            selector.isLock = i == 1;
            selector.lockobject = Img("Lock", selector.transform, "lock").gameObject;
        }
        Popup(canvas);
        Btn("Back", canvas, "back").gameObject.AddComponent<BackHandler>().Index = 0;
    }

    static void Game()
    {
        new GameObject("Share").AddComponent<Share>();
        var canvas = new GameObject("Canvas").transform;
        var game = canvas.gameObject.AddComponent<GameController>();
        game.ClearButton = Btn("Clear", canvas, "clear");

        var saver = new GameObject("ObjectsSaver").AddComponent<ObjectsSaver>();
        // Both microwaves are prefabs in index order, so entries 0 and 1 line up with NumericSnd 0
        // and 1.
        saver.microwaves = new List<GameObject> { Microwave(0), Microwave(1) };
        // One entry per power level; keyLockIntName is the enum's integer value as text, and all
        // three share the same power sprites.
        saver.PowerCallses = new[] { PowerValuer.w200, PowerValuer.w500, PowerValuer.w1000 }.Select(p => new PowerCalls
        {
            thisPowerType = p, OnSpriteStatical = Sp("power"), OnSpriteSelected = Sp("power_selected"),
            KeyLockName = "power", keyLockIntName = ((int)p).ToString()
        }).ToList();
        saver.ItemsCallses = new List<ItemsCalls>
        {
            new ItemsCalls { SpawnObject = Egg(), OnSpriteStatical = Sp("egg_icon"), KeyLockName = "item", keyLockIntName = "0" },
            new ItemsCalls { SpawnObject = Cup(), OnSpriteStatical = Sp("cup_icon"), KeyLockName = "item", keyLockIntName = "1", isLockStarted = true }
        };
        // PowerCalls.Initialize gives the button its entry's sprites.
        var power = Tab("PowerButton", null).thisButton;
        // Tab with a null parent leaves the button a root, so Engine.Prefab below can pull it out
        // of the scene together with this Label child.
        Go("Label", power.transform).AddComponent<TextPointer>().gameObject.AddComponent<Text>();
        saver.powerButton = Engine.Prefab(power.gameObject);
        var item = Btn("ItemButton", null, "item");
        Img("Lock", item.transform, "lock").gameObject.AddComponent<LockPointer>();
        saver.itemButton = Engine.Prefab(item.gameObject);

        var handler = Go("PopupHandler", canvas).AddComponent<popupHandler>();
        handler.itemSS = Tab("Items", canvas);
        handler.powerSS = Tab("Power", canvas);
        // Hidden sits at y -2000 and Shown at -600; Panel starts at 0 and holds the List object
        // with the VerticalLayoutGroup.
        handler.hidenPoint = Point("Hidden", canvas, -2000);
        handler.activePoint = Point("Shown", canvas, -600);
        handler.moverPopup = Point("Panel", canvas, 0);
        handler.rectToInit = Point("List", handler.moverPopup, 0);
        handler.vlg = handler.rectToInit.gameObject.AddComponent<VerticalLayoutGroup>();

        Popup(canvas);
        Btn("Back", canvas, "back").gameObject.AddComponent<BackHandler>().Index = 1;
        var share = Btn("ShareButton", canvas, "share");
        share.gameObject.AddComponent<BtnShare>().tex = new Texture2D(4, 4) { name = "screenshot" };
        Label(share.transform, "share");
    }

    static GameObject Microwave(int index)
    {
        // Built as a root so Engine.Prefab can take it out of the scene at the end; nothing under
        // it wakes until a copy is instantiated.
        var root = Go("Microwave" + index, null);
        var mw = root.AddComponent<MicrowaveHandler>();
        mw.NumericSnd = index;
        mw.SpawnPoint = Point("SpawnPoint", root.transform, -40);
        mw.rectToSpawnObject = Point("Inside", root.transform, 0);
        mw.doorImage = Img("Door", root.transform, "door" + index);
        mw.doorOpennedImage = Img("DoorOpen", root.transform, "door_open" + index);
        // Only the closed door shows at first; the open-door image is wired and then hidden.
        mw.doorOpennedImage.gameObject.SetActive(false);
        mw.doorStatical = Sp("door" + index);
        mw.doorDestroyed = Sp("door_broken" + index);
        mw.doorOStatical = Sp("door_open" + index);
        mw.doorODestroy = Sp("door_open_broken" + index);
        mw.floatTimeText = Go("Timer", root.transform).AddComponent<Text>();
        mw.WaveStartButton = Btn("Start", root.transform, "start");
        mw.DStartSPStatical = Sp("start");
        mw.DStartSPSelected = Sp("start_on");
        mw.doorOpenButton = Btn("DoorButton", root.transform, "door_button");
        mw.BDoorSPStatical = Sp("door_button");
        mw.BDoorSPSelected = Sp("door_button_on");
        mw.pSys.Add(Go("Steam", root.transform).AddComponent<ParticleSystem>());
        return Engine.Prefab(root);
    }

    // Bursts on its last stage and breaks the door.
    static GameObject Egg()
    {
        // Egg uses item sounds snd1 and snd2 and sets needLoop; its stages run whole for 2 at full
        // alpha, cracked for 4 at alpha 0, then shell for 5 at full alpha.
        var egg = Item("Egg", 1, 2, true, "whole", "cracked");
        var shell = Stage(egg, "shell", 5, 1);
        shell.needExplotionRigid = shell.isDestroyedMW = true;
        // The shell object is hidden, and its two Piece children with Rigidbody2D are built under
        // it: piece 0 gets vector (-5, 8), piece 1 gets (5, 8).
        shell.destroyObject.SetActive(false);
        for (int i = 0; i < 2; i++)
        {
            shell.explosionRigid.Add(Img("Piece", shell.destroyObject.transform, "piece").gameObject.AddComponent<Rigidbody2D>());
            shell.exploxionVectors.Add(new Vector2(i == 0 ? -5 : 5, 8));
        }
        return Engine.Prefab(egg.gameObject);
    }

    // Cooks through its stages with no burst.
    static GameObject Cup()
    {
        // Cup uses sounds snd3 and snd4 without needLoop; its stages are cold 2 at alpha 1, warm 4
        // at alpha 0 and boiling 5 at alpha 0.
        var cup = Item("Cup", 3, 4, false, "cold", "warm");
        Stage(cup, "boiling", 5, 0);
        cup.needMassDestroy = false;
        return Engine.Prefab(cup.gameObject);
    }

    static spawnObject Item(string name, int idle, int bang, bool loop, string first, string second)
    {
        var item = Go(name, null).AddComponent<spawnObject>();
        item.numericIdle = idle;
        item.numericBang = bang;
        item.needLoop = loop;
        item.listObjectInMWave = new List<objectItem>();
        // Every item starts with these two stages, 2 at full alpha then 4 at zero alpha; callers
        // append further ones with Stage.
        Stage(item, first, 2, 1);
        Stage(item, second, 4, 0);
        return item;
    }

    static objectItem Stage(spawnObject item, string name, float time, float alpha)
    {
        // The image object and its sprite both take the stage's name; alpha 0 builds the stage
        // invisible, alpha 1 visible.
        var image = Img(name, item.transform, name);
        image.color = new Color(1, 1, 1, alpha);
        // Each stage gets its own empty lists of burst vectors and bodies, so only Egg's shell
        // carries any.
        var stage = new objectItem
        {
            need_time_to_destroy = time, destroyObject = image.gameObject,
            exploxionVectors = new List<Vector2>(), explosionRigid = new List<Rigidbody2D>()
        };
        item.listObjectInMWave.Add(stage);
        return stage;
    }

    static SelectedIconStatus Tab(string name, Transform parent)
    {
        // Sprite names are lowercased: PowerButton uses powerbutton and powerbutton_selected.
        var button = Btn(name, parent, name.ToLower());
        var icon = button.gameObject.AddComponent<SelectedIconStatus>();
        icon.thisButton = button;
        icon.thisIconImage = button.GetComponent<Image>();
        icon.staticSprite = Sp(name.ToLower());
        icon.selectSprite = Sp(name.ToLower() + "_selected");
        return icon;
    }

    static void Popup(Transform parent)
    {
        var popup = Go("Popup", parent).AddComponent<popup>();
        // Dialog holds every visible part and is hidden last, after all its children are built, so
        // the popup starts closed.
        popup.StatObj = Go("Dialog", popup.transform);
        popup.bg_ = Img("Background", popup.StatObj.transform, "popup_bg").gameObject;
        popup.DescriptionText = Label(popup.StatObj.transform, "ShowAdDesc");
        popup.do_ = Btn("Yes", popup.StatObj.transform, "yes");
        Label(popup.do_.transform, "do");
        popup.close_ = Btn("Close", popup.StatObj.transform, "close");
        popup.StatObj.SetActive(false);
    }

    static GameObject Go(string name, Transform parent)
    {
        var go = new GameObject(name);
        // A new GameObject starts as a scene root; SetParent moves it under parent, or with null
        // keeps it a root.
        go.transform.SetParent(parent);
        return go;
    }

    static RectTransform Point(string name, Transform parent, float y)
    {
        // The cast holds because every GameObject here starts with a RectTransform as its first
        // component.
        var rect = (RectTransform)Go(name, parent).transform;
        rect.localPosition = new Vector3(0, y);
        return rect;
    }

    static Sprite Sp(string name) => new Sprite { name = name };

    static Image Img(string name, Transform parent, string sprite)
    {
        var image = Go(name, parent).AddComponent<Image>();
        image.sprite = Sp(sprite);
        return image;
    }

    /// <summary>
    /// The Button sits on the same object as the Image, so a click command on that name invokes its
    /// onClick.
    /// </summary>
    static Button Btn(string name, Transform parent, string sprite) => Img(name, parent, sprite).gameObject.AddComponent<Button>();

    static Text Label(Transform parent, string key)
    {
        var label = Go("Label", parent);
        // L18n is added before Text, and the Text is returned for the caller to wire.
        label.AddComponent<L18n>().key = key;
        return label.AddComponent<Text>();
    }
}
