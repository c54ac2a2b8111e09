// The objects of the game's two scenes, as Unity's scene files hold them, with blank
// placeholder art: scene 0 the menu, scene 1 the board. Buttons call what Unity's inspector
// wires them to; templates are kept under an inactive holder. UI positions are screen pixels.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public static class Scenes
{
    /// <summary>
    /// These values are the canvas reference resolution and are also passed to Engine.Configure by
    /// Program.Start. Every UI position below is laid out for 1280 by 720, with the middle at (640,
    /// 360).
    /// </summary>
    public const int Width = 1280, Height = 720;

    // Cells one unit apart and this piece speed make a piece turn round a row end inside the
    // end cell and come into the next row near its middle.
    const float CellSpacing = 1f, PieceSpeed = 2.2f;

    /// <summary>
    /// Position is always set as local, and because parenting comes first it is an offset from the
    /// parent. The Sound button at local -300 under Top Panel at (640, 620) lands at (340, 620).
    /// Only a parented object gets its rotation and scale reset, so callers needing another scale,
    /// like PiecePrefab, set it afterwards.
    /// </summary>
    static GameObject Make(string name, Transform parent, float x, float y, float z = 0f)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            go.transform.parent = parent;
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = new Vector3(1, 1, 1);
        }
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// The Text goes on a new child, which lets Program.Press match a button by this text when the
    /// label lies under the button.
    /// </summary>
    static Text Label(string name, Transform parent, string text, float x = 0f, float y = 0f)
    {
        Text label = Make(name, parent, x, y).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// The button gets exactly one listener. A Button added without Btn, like the level-cell
    /// template's, has none.
    /// </summary>
    static GameObject Btn(string name, Transform parent, UnityAction onClick, float x = 0f, float y = 0f)
    {
        GameObject go = Make(name, parent, x, y);
        go.AddComponent<Button>().onClick.AddListener(onClick);
        return go;
    }

    /// <summary>
    /// A null sprite name leaves the Image without a sprite, and Program.Look then leaves it out.
    /// </summary>
    static Image Picture(GameObject go, string sprite)
    {
        Image image = go.AddComponent<Image>();
        image.sprite = sprite == null ? null : Art(sprite);
        return image;
    }

    /// <summary>
    /// The sprite carries only its name, which is all that Look prints for an image.
    /// </summary>
    static Sprite Art(string name) { return new Sprite { name = name }; }

    static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    /// <summary>
    /// Order is kept, so index 0 is the first name: soundSprite[0] is 'Sound Off' and
    /// soundSprite[1] is 'Sound On'.
    /// </summary>
    static Sprite[] Arts(params string[] names) { return System.Array.ConvertAll(names, Art); }

    /// <summary>
    /// It returns its argument so that building and deactivating fit in one expression. Children
    /// made under it later stay active themselves but are inactive in the hierarchy.
    /// </summary>
    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Both scenes build their canvas here. The CanvasScaler is what marks the whole subtree as UI
    /// for Program.IsUI, and the UIController, AudioSource and named clips share this root tagged
    /// UIController.
    /// </summary>
    static GameObject Canvas(out UIController ui)
    {
        GameObject canvas = Make("Canvas", null, 0f, 0f);
        canvas.tag = "UIController";
        canvas.AddComponent<CanvasScaler>().referenceResolution = new Vector2(Width, Height);
        ui = canvas.AddComponent<UIController>();
        canvas.AddComponent<AudioSource>();
        ui.button = Clip("Button");
        ui.fail = Clip("Fail");
        ui.success = Clip("Success");
        ui.soundSprite = Arts("Sound Off", "Sound On");
        return canvas;
    }

    /// <summary>
    /// showUIElemets and hideUIElemets take the element as an int, so each panel button passes its
    /// UIElements value through this cast.
    /// </summary>
    static int E(UIController.UIElements element) { return (int)element; }

    // A panel whose first child slides on and off the screen.
    static Transform Sliding(string name, Transform canvas, float x, float y, out GameObject panel)
    {
        // The panel stays at the canvas origin while its content carries the offset, named by
        // swapping Panel for Content: 'About Panel' gets 'About Content'. Offsets like y -360, y
        // 920 or x -100 put the content off the 1280 by 720 screen, so its buttons fail Program's
        // on-screen test until it moves.
        panel = Make(name, canvas, 0f, 0f);
        return Make(name.Replace("Panel", "Content"), panel.transform, x, y).transform;
    }

    public static void Menu()
    {
        // Of the two scenes, only the menu adds a GameManager, on its own root object.
        Make("GameManager", null, 0f, 0f).AddComponent<GameManager>();

        // Tagging it MainCamera lets Camera.main, used by Program.InView, find it.
        GameObject camera = Make("Main Camera", null, 0f, 1.5f, -10.83f);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();

        UIController ui;
        Transform c = Canvas(out ui).transform;
        // In the menu the GameController shares the canvas object, and the player-count buttons
        // below call it directly.
        GameController game = c.gameObject.AddComponent<GameController>();

        GameObject characters = Make("Characters", null, 0f, 0f);
        // Four characters stand 2 units apart, at x -3, -1, 1 and 3. Each box collider spans local
        // y 0 to 2, with the marker at 2.3 just above it and an empty Name label at -0.3 just
        // below.
        for (int i = 0; i < 4; i++)
        {
            GameObject character = Make("Character_" + i, characters.transform, -3f + 2f * i, 0f);
            character.tag = "RaycastTarget";
            BoxCollider box = character.AddComponent<BoxCollider>();
            box.center = new Vector3(0f, 1f, 0f);
            box.size = new Vector3(1f, 2f, 1f);
            Picture(Make("Marker", character.transform, 0f, 2.3f), "Pick Marker");
            Label("Name", character.transform, "", 0f, -0.3f);
        }

        // The ground under the characters, where a chosen die's preview lands.
        Make("Floor", null, 0f, -0.1f, 3f).AddComponent<BoxCollider>().size = new Vector3(20f, 0.2f, 10f);

        // Three dice stack up a column at x -10, at world y 0.1, 1.3 and 2.5. Each has an
        // Animation but no Rigidbody.
        GameObject dices = Make("Dices", null, -10f, 0.1f);
        for (int i = 0; i < 3; i++)
        {
            GameObject dice = Make("Dice_" + i, dices.transform, 0f, 1.2f * i);
            dice.tag = "RaycastTarget";
            dice.AddComponent<BoxCollider>().size = new Vector3(0.8f, 0.8f, 0.8f);
            dice.AddComponent<Animation>();
        }

        // Top buttons land at x 340, 540, 740 and 940 on y 620, and the Sound image is kept for
        // soundBtnImage.
        GameObject top = Make("Top Panel", c, 640f, 620f);
        Image sound = Picture(Btn("Sound", top.transform, ui.soundOnOff, -300f), "Sound On");
        Btn("About", top.transform, () => ui.showUIElemets(E(UIController.UIElements.aboutPanel)), -100f);
        Btn("Help", top.transform, () => ui.showUIElemets(E(UIController.UIElements.helpPanel)), 100f);
        Btn("Menu", top.transform, () => ui.showUIElemets(E(UIController.UIElements.entryMenuPanel)), 300f);

        // Bottom buttons land at x 240 to 1040 in steps of 200 on y 100. Players keeps its image
        // for playerButtonImage and Resume is kept for resumeButton.
        GameObject bottom = Make("Bottom Panel", c, 640f, 100f);
        Btn("Play", bottom.transform, () => ui.showUIElemets(E(UIController.UIElements.levelSelectionPanel)), -400f);
        Image playersImage = Picture(Btn("Players", bottom.transform, () => ui.showUIElemets(E(UIController.UIElements.playerSelectionPanel)), -200f), "Two Players");
        Btn("Characters", bottom.transform, ui.EnablePlayerSelection, 0f);
        Btn("Dice", bottom.transform, () => ui.showUIElemets(E(UIController.UIElements.diceSelectionPanel)), 200f);
        GameObject resume = Btn("Resume", bottom.transform, ui.ResumeGame, 400f);

        GameObject players;
        Transform playersContent = Sliding("Player Selection Panel", c, 640f, -360f, out players);
        for (int i = 0; i < 4; i++)
        {
            // The loop variable is copied because a lambda captures the variable, not its value.
            // Without the copy, every button would see i as it is after the loop, which is 4.
            int mode = i;
            // Labels run '1 Player' to '4 Players', and mode 0 to 3 follows PlayMode's order, One
            // to Four.
            Btn(i == 0 ? "1 Player" : (i + 1) + " Players", playersContent, () =>
            {
                game.setPlayMode(mode);
                ui.hideUIElemets(E(UIController.UIElements.playerSelectionPanel));
            }, -300f + 200f * i);
        }

        GameObject namePanel;
        // Height + 200 puts the name content at y 920, above the top of the screen.
        Transform nameContent = Sliding("Player Name Panel", c, 640f, Height + 200f, out namePanel);
        Label("Name Title", nameContent, "Type a name", 0f, 60f);
        Make("Name", nameContent, 0f, 0f).AddComponent<InputField>();
        Btn("OK", nameContent, () => ui.setPlayerNames(), 0f, -60f);

        GameObject about;
        Transform aboutContent = Sliding("About Panel", c, 640f, -360f, out about);
        Label("About Text", aboutContent, "A board game of snakes and ladders for one to four players", 0f, 50f);
        Btn("About Close", aboutContent, () => ui.hideUIElemets(E(UIController.UIElements.aboutPanel)), 0f, -100f);

        GameObject help;
        Transform helpContent = Sliding("Help Panel", c, 640f, -360f, out help);
        Label("Help Text", helpContent, "Throw the die and walk; ladders lift you, snakes bite you back down", 0f, 50f);
        Btn("Help Close", helpContent, () => ui.hideUIElemets(E(UIController.UIElements.helpPanel)), 0f, -100f);

        GameObject entry;
        // The entry-menu content sits at x -100, left of the screen.
        Transform entryContent = Sliding("Entry Menu Panel", c, -100f, 360f, out entry);
        Btn("Instructions", entryContent, () => ui.showUIElemets(E(UIController.UIElements.instructionPanel)), 0f, 60f);
        Btn("Names", entryContent, () => ui.showUIElemets(E(UIController.UIElements.inputPanel)), 0f, 0f);
        Btn("Menu Close", entryContent, () => ui.hideUIElemets(E(UIController.UIElements.entryMenuPanel)), 0f, -60f);

        GameObject levels;
        Transform levelsContent = Sliding("Level Selection Panel", c, 640f, -360f, out levels);
        Label("Levels Title", levelsContent, "Choose a level", 0f, 200f);
        Make("Level List", levelsContent, 0f, 0f);
        Btn("Levels Close", levelsContent, () => ui.hideUIElemets(E(UIController.UIElements.levelSelectionPanel)), 0f, -200f);

        // The instruction, input and loading panels sit at the screen middle but start inactive,
        // so they are hidden by being switched off rather than by their position.
        GameObject instructions = Hidden(Make("Instruction Panel", c, 640f, 360f));
        Label("Instruction Text", instructions.transform, "Tap the die or swipe up to throw it");
        Btn("Instructions Close", instructions.transform, () => ui.hideUIElemets(E(UIController.UIElements.instructionPanel)), 0f, -100f);

        GameObject input = Hidden(Make("Input Panel", c, 640f, 360f));
        InputField[] fields = new InputField[4];
        for (int i = 0; i < 4; i++)
        {
            // Rows step down from local y 150 by 60, and the fields Name1 to Name4 go into
            // inputFields in that order.
            GameObject row = Make("Name Row " + (i + 1), input.transform, 0f, 150f - 60f * i);
            fields[i] = Make("Name" + (i + 1), row.transform, 0f, 0f).AddComponent<InputField>();
        }
        Btn("Names Close", input.transform, () => ui.hideUIElemets(E(UIController.UIElements.inputPanel)), 0f, -150f);

        GameObject loading = Hidden(Make("Loading Panel", c, 640f, 360f));
        Label("Loading Text", loading.transform, "Loading...");
        Text msg = Label("Msg Text", c, "", 640f, 500f);
        msg.gameObject.SetActive(false);

        // The level cell is switched off itself as well as sitting under the inactive holder, and
        // its Button has no listener.
        Transform templates = Hidden(Make("Templates", c, 0f, 0f)).transform;
        GameObject levelCell = Make("Level Cell", templates, 0f, 0f);
        levelCell.AddComponent<Button>();
        Picture(Make("Picture", levelCell.transform, -100f, 0f), null);
        Transform info = Make("Info", levelCell.transform, 50f, 0f).transform;
        Label("Level Name", info, "");
        Label("Level Size", info, "");
        Label("Level Cells", info, "");
        levelCell.SetActive(false);

        // Wiring comes last, after every object it refers to has been built.
        ui.resumeButton = resume;
        ui.levelCell = levelCell;
        ui.inputPanel = input;
        ui.inputFields = fields;
        ui.aboutPanel = about;
        ui.helpPanel = help;
        ui.loadingPanel = loading;
        ui.playerSelectionPanel = players;
        ui.playerNamePanel = namePanel;
        ui.entryMenuPanel = entry;
        ui.levelSelectionPanel = levels;
        ui.instructionPanel = instructions;
        ui.topPanel = top;
        ui.bottomPanel = bottom;
        ui.msgText = msg;
        ui.soundBtnImage = sound;
        ui.playerButtonImage = playersImage;
        // Sprite orders matter: playerSprite follows PlayMode One to Four, and levelSprite follows
        // MapManager.levelDataList, Garden then Jungle.
        ui.playerSprite = Arts("Vs Computer", "Two Players", "Three Players", "Four Players");
        ui.levelSprite = Arts("Garden Picture", "Jungle Picture");
        ui.dices = dices;
        ui.characters = characters;
    }

    public static void Board()
    {
        // The default view is a separate transform at the camera's start, pitched down 50 degrees,
        // and CameraController gets it as its reference.
        GameObject defaultView = Make("Default View", null, 0f, 9f, -7f);
        defaultView.transform.eulerAngles = new Vector3(50f, 0f, 0f);
        GameObject camera = Make("Main Camera", null, 0f, 9f, -7f);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<SmoothFollow>();
        CameraController cameraController = camera.AddComponent<CameraController>();
        cameraController.cameraRefDefault = defaultView.transform;

        // game starts null and is assigned further down. The Pause, Debug, offer, Continue and
        // Save lambdas capture the variable, so any click after Board returns reaches the
        // GameController.
        GameController game = null;
        UIController ui;
        Transform c = Canvas(out ui).transform;

        Transform scoreCells = Make("Score Cells", c, 0f, 0f).transform;
        Transform[] cells = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            // The four score cells span the top at x 160, 480, 800 and 1120, a quarter of the
            // width each, on y 680. Their icons start disabled and the Turn marker inactive.
            cells[i] = Make("Score Cell " + (i + 1), scoreCells, 160f + 320f * i, 680f).transform;
            Picture(Make("Complete Icon", cells[i], 0f, 0f), "Complete Icon").enabled = false;
            Picture(Make("Lock Icon", cells[i], 0f, 0f), "Lock Icon").enabled = false;
            Label("Score Text", cells[i], "");
            Hidden(Picture(Make("Turn", cells[i], 0f, 0f), "Turn").gameObject);
        }

        // Pause, Camera and Sound stack down the right edge at x 1220, on y 660, 600 and 540.
        Btn("Pause", c, () => game.GamePause(), 1220f, 660f);
        Btn("Camera", c, cameraController.SwitchCamera, 1220f, 600f);
        Image sound = Picture(Btn("Sound", c, ui.soundOnOff, 1220f, 540f), "Sound On");
        for (int i = 1; i <= 6; i++)
        {
            // The value is copied for the same capture reason as mode in Menu. The six Debug
            // buttons at x 100 to 400 pass 1 to 6 to DiceValue.
            int value = i;
            Btn("Debug " + i, c, () => game.DiceValue(value), 40f + 60f * i, 30f);
        }

        // Unlike the menu's, the board's instruction panel starts active and on screen.
        GameObject instructions = Make("Instruction Panel", c, 640f, 150f);
        Label("Instruction Text", instructions.transform, "Tap the die or swipe up to throw it");

        GameObject gemCounter = Hidden(Make("Gem Counter", c, 80f, 600f));
        Label("Gem Label", gemCounter.transform, "Gems");
        Text gemText = Label("Gem Text", gemCounter.transform, "0", 60f, 0f);
        Picture(Make("Gem Effect Image", gemCounter.transform, 0f, 0f), null);

        Text popup = Label("Popup Text", c, "", 640f, 300f);
        popup.gameObject.SetActive(false);

        GameObject lottery = Hidden(Make("Lottery Panel", c, 640f, 360f));
        lottery.AddComponent<Animator>();
        Image lotteryImage = Picture(Make("Lottery Image", lottery.transform, 0f, 0f), null);

        GameObject[] offers = new GameObject[2];
        string[] offerNames = { "Trap Unlock", "Anti Venom" };
        string[] offerTexts = { "Trapped! Unlock for 1 gem", "Snake bite! Cure for 6 gems" };
        for (int i = 0; i < 2; i++)
        {
            // Index 0 and 1 follow PowerUps, Trap then AntiVenom, and that index is passed to
            // checkAvailableGem and showRewardAd.
            int offer = i;
            // Each offer panel is inactive and sits under an inactive holder at the canvas origin,
            // so both must be active for it to show. At local (640, 360) the panel then lands at
            // the screen middle.
            GameObject holder = Hidden(Make(offerNames[i] + " Offer", c, 0f, 0f));
            offers[i] = Hidden(Make(offerNames[i], holder.transform, 640f, 360f));
            Transform panel = offers[i].transform;
            Label("Offer Text", panel, offerTexts[i], 0f, 100f);
            Picture(Make("Timer Bar", Make("Timer", panel, 0f, 60f).transform, 0f, 0f), null);
            Btn("Gem Button", panel, () => game.checkAvailableGem(offer), -200f, -50f);
            Btn("View advert Button", panel, () => game.showRewardAd(offer), 0f, -50f);
        }
        // Skip differs per offer: the trap's goes through the GameController, while the
        // antivenom's hides its panel through the UI. Both offers name their buttons alike, so
        // Press picks by object order if both show.
        Btn("Skip Button", offers[0].transform, () => game.hideTrapPanel(), 200f, -50f);
        Btn("Skip Button", offers[1].transform, () => ui.hideUIElemets(E(UIController.UIElements.antiVenomPanel)), 200f, -50f);

        GameObject pause = Hidden(Make("Pause Panel", c, 640f, 360f));
        Label("Pause Text", pause.transform, "Paused", 0f, 100f);
        // Continue calls the same GamePause as the Pause button.
        Btn("Continue", pause.transform, () => game.GamePause(), 0f, 40f);
        GameObject save = Btn("Save", pause.transform, () => game.SaveSession(), 0f, -20f);
        Btn("Home", pause.transform, () => ui.LoadScene(0), 0f, -80f);

        GameObject complete = Hidden(Make("Game Complete Panel", c, 640f, 360f));
        Label("Complete Text", complete.transform, "Game complete", 0f, 150f);
        Transform scoreRows = Make("Score Rows", Make("Score Board", complete.transform, 0f, 0f).transform, 0f, 50f).transform;
        // Play Again loads scene 1 afresh. The pause and game-complete panels each hold a Home
        // button that loads scene 0.
        Btn("Play Again", complete.transform, () => ui.LoadScene(1), -100f, -150f);
        Btn("Home", complete.transform, () => ui.LoadScene(0), 100f, -150f);

        GameObject loading = Hidden(Make("Loading Panel", c, 640f, 360f));
        Label("Loading Text", loading.transform, "Loading...");

        Transform templates = Hidden(Make("Templates", c, 0f, 0f)).transform;
        // The score-row template, unlike the level cell, is inactive only through its holder.
        GameObject scoreRow = Make("Score Row", templates, 0f, 0f);
        Picture(Make("Medal", scoreRow.transform, -100f, 0f), null);
        Label("Rank", scoreRow.transform, "", -50f, 0f);
        Label("Player", scoreRow.transform, "", 50f, 0f);

        // The prefabs sit under an inactive root outside the canvas, so they are not UI, and Click
        // and the board view pass over them.
        Transform prefabs = Hidden(Make("Prefabs", null, 0f, 0f)).transform;
        GameObject cell = BoardPrefabs(prefabs);
        GameObject dicePrefabs = Make("Dice Prefabs", prefabs, 0f, 0f);
        for (int i = 0; i < 3; i++)
        {
            GameObject dice = Make("Dice_" + i, dicePrefabs.transform, 0f, 0f);
            // The board dice get Rigidbodies with gravity off and a roll clip, unlike the menu's
            // animated dice.
            dice.AddComponent<Rigidbody>().useGravity = false;
            dice.AddComponent<BoxCollider>();
            dice.AddComponent<Dice>().diceRoll = Clip("Dice Roll");
        }
        GameObject[] characterPrefabs = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // Piece prefabs are named 'Character 0' to 'Character 3', with a space.
            characterPrefabs[i] = PiecePrefab("Character " + i, prefabs);
        }

        MapManager map = Make("Map Manager", null, 0f, 0f).AddComponent<MapManager>();
        map.cellPrefab = cell;
        // The same spacing sizes each cell's collider in BoardPrefabs, so cells placed at this
        // pitch tile edge to edge.
        map.cellSpacing = CellSpacing;
        GameObject boardCenter = Make("Board Center", null, 0f, 0f);
        GameObject playerHolder = Make("Player Holder", null, 0f, 0f);

        // Rotated a quarter turn, so that GameController's aim at cell 1 faces each piece there.
        GameObject controller = Make("Game Controller", null, 0f, 0f);
        controller.tag = "GameController";
        controller.transform.eulerAngles = new Vector3(0f, 90f, 0f);
        game = controller.AddComponent<GameController>();
        controller.AddComponent<Swipe>();
        game._numOfPlayer = 4;
        game.playerHolder = playerHolder.transform;
        game.boardCenter = boardCenter.transform;
        // The dice holder at (-8, 2) is above the Ludu Board at (-8, 0), away from the board
        // around the origin. The dice camera stands 2 higher and 3 back.
        game.diceHolder = Make("Dice Holder", null, -8f, 2f).transform;
        game.diceCamera = Make("Dice Camera", null, -8f, 4f, -3f);
        game.turnViewerUI = scoreCells;
        game.dices = dicePrefabs.transform;
        game.characterPrefabs = characterPrefabs;
        // Beside cell 0, off the cells.
        game.characterPos = new[] { new Vector3(-1f, 0f, -0.3f), new Vector3(-1f, 0f, -0.1f), new Vector3(-1f, 0f, 0.1f), new Vector3(-1f, 0f, 0.3f) };
        game.miniCelebtration = Hidden(Make("Mini Celebration", null, 0f, 1f));
        game.finalCelebration = Hidden(Make("Final Celebration", null, 0f, 1f));

        GameObject luduBoard = Make("Ludu Board", null, -8f, 0f);
        // The Ludu Board is a 3 by 3 collider, 0.2 thick, under the dice holder.
        luduBoard.tag = "LuduBoard";
        luduBoard.AddComponent<BoxCollider>().size = new Vector3(3f, 0.2f, 3f);

        GameObject ads = Make("Ads", null, 0f, 0f);
        ads.AddComponent<MasterAdsController>();
        ads.AddComponent<UnityAds>();
        AdsController adMob = ads.AddComponent<AdsController>();
        adMob.showInter = true;
        adMob.b4showFullAds = 1;

        // These fields are filled only after every object they point at exists.
        ui.gameScoreCells = cells;
        ui.pausePanel = pause;
        ui.saveButton = save;
        ui.gameCompletePanel = complete;
        ui.scorePanel = scoreRows.gameObject;
        ui.scoreCell = scoreRow;
        ui.loadingPanel = loading;
        ui.trapUnlockPanel = offers[0];
        ui.antiVenomPanel = offers[1];
        ui.gemText = gemText;
        ui.popupText = popup;
        ui.soundBtnImage = sound;
        ui.playerHolder = playerHolder.transform;
        ui.lotteryPanel = lottery;
        ui.lotteryImage = lotteryImage;
        ui.lotterySprites = Arts("Gem", "OneMoreThrow", "Trap", "None");
        ui.instructionPanel = instructions;
    }

    // The cell and what it makes: seats, highlighter, ladder, chest and snakes.
    static GameObject BoardPrefabs(Transform prefabs)
    {
        GameObject places = Make("Places", prefabs, 0f, 0f);
        // Seats are read as (x, z) pairs: (0, 0) in the middle, and (-0.25, 0.25), (0.25, 0.25),
        // (-0.25, -0.25) and (0.25, -0.25) at the corners, all inside a one-unit cell.
        float[] seats = { 0f, 0f, -0.25f, 0.25f, 0.25f, 0.25f, -0.25f, -0.25f, 0.25f, -0.25f };
        for (int i = 0; i < 5; i++)
        {
            Make("Place " + i, places.transform, seats[2 * i], 0f, seats[2 * i + 1]).AddComponent<SpriteRenderer>();
        }
        GameObject ladder = Make("Ladder", prefabs, 0f, 0f);
        Make("Rungs", ladder.transform, 0f, 0f).AddComponent<MeshRenderer>();

        GameObject cell = Make("Cell", prefabs, 0f, 0f);
        // The collider is 0.1 thick with its centre at -0.05, so its top face lies at the cell's y
        // 0. It spans CellSpacing in x and z.
        BoxCollider box = cell.AddComponent<BoxCollider>();
        box.center = new Vector3(0f, -0.05f, 0f);
        box.size = new Vector3(CellSpacing, 0.1f, CellSpacing);
        cell.AddComponent<GridCell>();
        cell.AddComponent<Trap>().enabled = false;
        Jump jump = cell.AddComponent<Jump>();
        // The label and the highlighter sit 0.01 above that top face.
        Label("Label", cell.transform, "", 0f, 0.01f);
        GameObject highlighter = Make("Highlighter", cell.transform, 0f, 0.01f);
        highlighter.AddComponent<SpriteRenderer>();
        jump.highlighterInstance = highlighter;
        jump.placePrefab = places.transform;
        // Only the label and the highlighter are children of the cell. The chest, snake parts,
        // ladder and places are separate objects under the Prefabs root.
        jump.TreasureChest = Make("Treasure Chest", prefabs, 0f, 0f);
        jump.SnakeFaces = new[] { Make("Snake Face A", prefabs, 0f, 0f), Make("Snake Face B", prefabs, 0f, 0f) };
        jump.SnakeTails = new[] { Make("Snake Tail A", prefabs, 0f, 0f), Make("Snake Tail B", prefabs, 0f, 0f) };
        jump.ladderPrefab = ladder;
        jump.ladderShader = new Shader { name = "Ladder Scroll" };
        jump.ladderTexture = new Texture { name = "Ladder Rungs" };
        jump.snakeBite = Clip("Snake Bite");
        return cell;
    }

    static GameObject PiecePrefab(string name, Transform prefabs)
    {
        GameObject piece = Make(name, prefabs, 0f, 0f);
        // Scale is set after Make, which reset it to 1, so the piece is halved. The arrow at local
        // y 3 stands 1.5 world units up once the piece has this scale.
        piece.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        CharecterMovement movement = piece.AddComponent<CharecterMovement>();
        piece.AddComponent<CharacterAnimations>();
        piece.AddComponent<Animator>();
        piece.AddComponent<CharacterController>();
        // The front and back number meshes sit 0.1 either side of the centre along z, 2.5 up.
        Make("Number Front", piece.transform, 0f, 2.5f, 0.1f).AddComponent<TextMesh>();
        Make("Number Back", piece.transform, 0f, 2.5f, -0.1f).AddComponent<TextMesh>();
        movement.indicator = Make("Arrow Mark", piece.transform, 0f, 3f).transform;
        movement.indicatorIdle = Make("Arrow Mark Idle", piece.transform, 0f, 3f).transform;
        Make("Trap", piece.transform, 0f, 0f);
        // Program.LookBoard compares camFollower with SmoothFollow's target to report a follow
        // view.
        movement.camFollower = Make("Cam Follower", piece.transform, 0f, 1f).transform;
        movement.speed = PieceSpeed;
        movement.footStep = Clip("Footstep");
        movement.ladderFound = Clip("Ladder");
        movement.screaming = Clip("Scream");
        movement.snakeAppears = Clip("Snake Appears");
        return piece;
    }
}
