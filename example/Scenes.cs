// The scenes "Loading" and "StoryMain", built in code as Unity's scene files would hold them, and the assets they use.
// A scene is built under an inactive root that is activated last, so that every field is set before Awake runs.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Holds the sprite assets shared by the scenes and registers one builder per scene name. Assets is
/// the list that Player's call command searches when no active component has the requested type.
/// </summary>
public class Scenes
{
    readonly string gameFolder;
    public readonly InUnitySpritePartsSource SpriteParts = ScriptableObject.CreateInstance<InUnitySpritePartsSource>();
    public readonly PartialSpriteScrObj SpriteStates = ScriptableObject.CreateInstance<PartialSpriteScrObj>();
    public readonly List<Object> Assets;

    public Scenes(string gameFolder)
    {
        this.gameFolder = gameFolder;
        AssetDatabase.CreateAsset(SpriteParts, Path.Combine(gameFolder, "Sprites", "InUnitySpriteSource.asset"));
        SpriteStates.InUnitySpritesSource = SpriteParts;
        Assets = new() { SpriteParts, SpriteStates };
        // The builders are bound to this instance, so they can read gameFolder and the shared
        // sprite assets.
        SceneManager.Builders["Loading"] = Loading;
        SceneManager.Builders["StoryMain"] = StoryMain;
    }

    /// <summary>
    /// The node is parented with its local values kept. With active set to false, components added
    /// to the node later do not wake when the root is activated; they wake only when the node
    /// itself is activated.
    /// </summary>
    static GameObject Node(string name, Transform parent, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent, false);
        g.SetActive(active);
        return g;
    }

    static T Add<T>(string name, Transform parent) where T : Component => Node(name, parent).AddComponent<T>();

    static TextMeshProUGUI Text(string name, Transform parent, string text = "")
    {
        var t = Add<TextMeshProUGUI>(name, parent);
        t.text = text;
        return t;
    }

    /// <summary>A button with its label, a text in a child object.</summary>
    static Button Button(string name, Transform parent, string label, out TextMeshProUGUI text)
    {
        var button = Add<Button>(name, parent);
        text = Text("Label", button.transform, label);
        return button;
    }

    /// <summary>Sets a serialized field that is not public, as the inspector would.</summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    public void Loading()
    {
        var canvas = Node("Canvas", null, false).transform;
        var controller = Add<LoadingSceneController>("LoadingSceneController", canvas);
        controller.LargeTitleTmpro = Text("LargeTitle", controller.transform, "Loading");
        controller.DetailsTmpro = Text("Details", controller.transform, "Checking for new content");
        // The Continue button is kept as its GameObject and stays hidden until something activates
        // it.
        controller.ContinueBtn = Button("ContinueBtn", controller.transform, "Continue", out _).gameObject;
        controller.ContinueBtn.SetActive(false);
        // The message box starts inactive inside the canvas, so activating the canvas does not
        // wake MessageBox or its sprite controller.
        var box = controller.messageBox = Node("MessageBox", canvas, false).AddComponent<MessageBox>();
        var sprites = box.gameObject.AddComponent<MessageBoxSpriteController>();
        sprites.canvasGroup = box.gameObject.AddComponent<CanvasGroup>();
        box.RootGameObject = box.gameObject;
        // One text object serves both the box and its sprite controller.
        box.tmpro = sprites.messageText = Text("Message", box.transform);
        sprites.okButton = Button("OK", box.transform, "OK", out var ok);
        sprites.cancelButton = Button("Cancel", box.transform, "Cancel", out var cancel);
        (box.okbtntmpro, box.cancelbtntmpro) = (ok, cancel);
        canvas.gameObject.SetActive(true);
    }

    public void StoryMain()
    {
        var canvas = Node("Canvas", null, false).transform;
        Add<StoryManager>("StoryManager", canvas);
        var dialogue = Add<DialogueSystem>("DialogueSystem", canvas);
        var container = dialogue.dialogueContainer;
        container.root = Node("DialogueContainer", dialogue.transform);
        container.nameRoot = Node("NameRoot", container.root.transform);
        container.nameText = Text("Name", container.nameRoot.transform);
        container.dialogueText = Text("Dialogue", container.root.transform);
        // Every .txt file in the Scripts folder becomes a script named after its file without the
        // extension. The scripts are added in sorted path order, so the list does not depend on
        // the file system's order.
        foreach (var file in Directory.GetFiles(Path.Combine(gameFolder, "Scripts"), "*.txt").Order())
            dialogue.scripts.Add(new ScriptDefinition { name = Path.GetFileNameWithoutExtension(file), scriptAsset = new TextAsset(File.ReadAllText(file)) });
        dialogue.choicesPanel = Node("Choices", dialogue.transform, false);
        // Three choice buttons with empty labels sit under the hidden panel.
        for (int i = 0; i < 3; i++) dialogue.choiceButtons.Add(Button("Choice" + i, dialogue.choicesPanel.transform, "", out _));
        // InputManager is found by name in the assembly that holds StoryManager and is added by
        // type.
        Node("InputManager", canvas).AddComponent(typeof(StoryManager).Assembly.GetType("InputManager"));
        // GameObject.FindGameObjectWithTag("IO Path") finds this object through the tag.
        Add<IOPath>("IOPath", canvas).gameObject.tag = "IO Path";

        var overlays = Add<OverlaySystem>("OverlaySystem", canvas);
        var loading = Add<LoadingOverlayManager>("LoadingOverlay", overlays.transform);
        loading.LoadingTextTmpro = Text("LoadingText", loading.transform);
        loading.LoadingDescriptionTmpro = Text("LoadingDescription", loading.transform);
        loading.LoadingDialogueTmpro = Text("LoadingDialogue", loading.transform);
        loading.LoadingDialogueNameTmpro = Text("LoadingDialogueName", loading.transform);
        loading.ProgressImage = Add<Image>("Progress", loading.transform);
        // The loading overlay is deactivated after its fields are set, while the root is still
        // inactive, so it has not been awoken.
        loading.gameObject.SetActive(false);
        var history = Add<DialogueHistoryManager>("HistoryOverlay", overlays.transform);
        history.canvasGroup = history.gameObject.AddComponent<CanvasGroup>();
        // The history overlay stays active but transparent until FadeIn brings its alpha to 1.
        history.canvasGroup.alpha = 0;
        history.historyText = Text("History", history.transform);
        var alert = Add<PopupAlertManager>("PopupAlert", overlays.transform);
        alert.alertText = Text("Alert", alert.transform);
        alert.alertText.gameObject.SetActive(false);
        // OverlaySystem's private fields are matched by name, so renaming one of them there makes
        // Set throw.
        Set(overlays, "loadingOverlay", loading);
        Set(overlays, "historyOverlay", history);
        Set(overlays, "popupAlert", alert);
        Add<AudioManager>("AudioManager", canvas).gameObject.AddComponent<AudioSource>();
        Add<RTransform_Global>("RTransform_Global", canvas);

        // The phone starts closed, below the screen: "Exit_1" brings it up, "Exit_2" takes it down.
        var icon = Add<PAppIcon>("AppIcon", Node("Prefabs", canvas, false).transform);
        (icon.Icon, icon.Button) = (icon.gameObject.AddComponent<Image>(), icon.gameObject.AddComponent<Button>());
        icon.AppName = Text("AppName", icon.transform);
        // Builds a page asset with one item per app name and passes the name as the AppName
        // parameter, which PAppIcon.OnInit reads into its label.
        PageItemsObj Page(params string[] apps)
        {
            var page = ScriptableObject.CreateInstance<PageItemsObj>();
            page.itemList = apps.Select(app => new PageOwnerItem { prefab = icon.gameObject, extraComponentParams = new() { ["AppName"] = app } }).ToList();
            return page;
        }
        var phoneRoot = Add<PAnimationManager>("PhoneRoot", canvas);
        var phone = Add<PElementsReference>("Phone", phoneRoot.transform);
        // The phone's start position equals Exit_2's end point, so both animations move between
        // the same two positions.
        phone.transform.localPosition = new Vector3(0, -2000, 0);
        var target = (RectTransform)phone.transform;
        phoneRoot.gameObject.AddComponent<AnimationManager>().animations = new()
        {
            new UIAnimation { name = "Exit_1", target = target, position = new(0, 0), duration = 0.5f },
            new UIAnimation { name = "Exit_2", target = target, position = new(0, -2000), duration = 0.5f },
        };
        phone.TMPText = Text("PhoneText", phone.transform, "Phone");
        // Both fonts are empty assets told apart only by name. The text starts on FontA, so one
        // Switch call moves it to the font named Segoe UI.
        phone.SegoeUIFont = new TMPFontSwitch { Text = phone.TMPText, FontA = ScriptableObject.CreateInstance<TMP_FontAsset>(), FontB = ScriptableObject.CreateInstance<TMP_FontAsset>() };
        (phone.SegoeUIFont.FontA.name, phone.SegoeUIFont.FontB.name) = ("Default", "Segoe UI");
        phone.TMPText.font = phone.SegoeUIFont.FontA;
        Set(phoneRoot, "_peReference", phone);
        Set(phoneRoot, "_segoeIn", true);
        Set(phoneRoot, "_segoeOut", true);
        var pages = Add<PPageManager>("Pages", phone.transform);
        pages.PagesObj = ScriptableObject.CreateInstance<PagesObj>();
        // The first page holds two apps and the second page holds one.
        pages.PagesObj.PagesItems = new() { Page("Chat / Call", "Gallery"), Page("Settings") };
        for (int i = 0; i < 2; i++)
        {
            var page = Add<PPageItemManager>("Page" + i, pages.transform);
            // Pages lie 1080 apart horizontally, which is RTransform_Global's default width, and
            // only the first page's CanvasGroup is interactable.
            page.transform.localPosition = new Vector3(i * 1080, 0, 0);
            page.gameObject.AddComponent<CanvasGroup>().interactable = i == 0;
        }
        Add<PNagivationHandler>("Navigation", phone.transform).PhonePageManager = pages;
        Add<PClockManager>("Clock", phone.transform);
        Add<PDateManager>("Date", phone.transform);
        Add<PSignalManager>("Signal", phone.transform);
        // Every child of the phone (the text, pages, navigation, clock, date and signal) is
        // deactivated, so none of them wakes when the canvas activates.
        foreach (Transform child in phone.transform) child.gameObject.SetActive(false);

        var partialSprite = Add<PartialSpriteManager>("PartialSpriteManager", canvas);
        partialSprite.PartialSpriteSource = SpriteStates;
        // The preview starts without a texture. Once it holds a Texture2D, Player's screen command
        // writes it to a PNG.
        partialSprite.previewImage = Add<RawImage>("Preview", partialSprite.transform);
        canvas.gameObject.SetActive(true);
    }
}
