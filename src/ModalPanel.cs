/*
 * Shows one modal dialog at a time and queues any further messages. The static Show and ShowSimple
 * calls go through Instance(), which finds the scene's ModalPanel and keeps it until OnDestroy
 * clears it. Display either queues a MessageModel, if the panel is already open, or fills in the
 * header, text, a gif or sprite, an icon and up to three buttons. Every button runs ClosePanel
 * before the caller's action. ClosePanel hides the panel and displays the oldest queued message,
 * so messages appear in arrival order. Escape also closes the panel, except in the frame it was
 * shown.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using DG.Tweening;

public class ModalPanel : MonoBehaviour
{
    public Text header;
    public Text question;

    public Button yesButton;
    public Button noButton;
    public Button cancelButton;

    public Image imagePanel;

    public Image image;
    public GameObject modalPanelObject;

    public string yesDefault = "YES";
    public string noDefault = "NO";
    public string cancelDefault = "CANCEL";
    /// <summary>
    /// Messages that arrived while the panel was open, oldest first; ClosePanel takes index 0, so
    /// they are shown in arrival order.
    /// </summary>
    List<MessageModel> pendingMessages;
    private static ModalPanel _instance;
    public OldMoatGames.AnimatedGifPlayer gifPlayer;
    public Animator popupgirlAnimator;
    /// <summary>
    /// Time.frameCount when Display last ran; LateUpdate ignores Escape during that same frame.
    /// </summary>
    public int shownAtFrame;
    public GameObject arrowPopupPrefab;
    /// <summary>
    /// Arrows created by SpawnArrow; DestroyArrow drops an arrow from this list as well as
    /// destroying its object.
    /// </summary>
    public List<ArrowPopup> existingArrowPopups;
    /// <summary>
    /// Indexed by the IconizeButton value: Display activates only the entry whose index equals the
    /// cast enum, and skips null slots.
    /// </summary>
    public GameObject[] iconButtons;

    public static ModalPanel Instance()
    {
        // Unity's bool test treats a destroyed component as false, so a stale reference leads to a
        // fresh scene search.
        if (!_instance)
        {
            _instance = FindObjectOfType(typeof(ModalPanel)) as ModalPanel;
            if (!_instance)
            {
                Debug.Log("There needs to be one active ModalPanel script on a GameObject in your scene.");
            }
        }

        return _instance;
    }

    public static void ShowSimple(string message)
    {
        if (Instance() != null)
        {
            // Passes "OK" as the yes label with no event, so one button is shown and clicking it
            // only closes the panel.
            Instance().Display(message, null, null, null, null, "OK");
        }
        else
        {
            Debug.Log(message);
        }
    }

    public static void Show(string message, Sprite sprite = null, UnityEngine.Events.UnityAction yesEvent = null, UnityEngine.Events.UnityAction noEvent = null, UnityEngine.Events.UnityAction cancelEvent = null, string yes = null, string no = null, string cancel = null, string headerText = "", string sfx = "", string gifFilename = "", IconizeButton iconButton = IconizeButton.None)
    {
        // Does nothing when no panel exists in the scene, unlike ShowSimple, which falls back to
        // logging the message.
        if (Instance() != null)
        {
            Instance().Display(message, sprite, yesEvent, noEvent, cancelEvent, yes, no, cancel, headerText, sfx, gifFilename, iconButton);
        }
    }

    public static bool IsActive()
    {
        if (Instance() != null)
        {
            // Reports the inner panel object rather than this component, so it stays true while
            // queued messages are worked through.
            return Instance().modalPanelObject.activeInHierarchy;
        }

        return false;
    }

    void OnDestroy()
    {
        _instance = null;
    }

    void Awake()
    {
        // The lists are created before ClosePanel because ClosePanel reads pendingMessages.Count;
        // calling it here starts the scene with the panel hidden and the animator flag cleared.
        pendingMessages = new List<MessageModel>();
        existingArrowPopups = new List<ArrowPopup>();
        ClosePanel();
    }

    void LateUpdate()
    {
        // The frame check stops an Escape press handled in the same frame that opened the panel
        // from closing it at once.
        if (Input.GetKeyDown(KeyCode.Escape) && Time.frameCount != shownAtFrame)
        {
            ClosePanel();
        }
    }

    public ArrowPopup SpawnArrow(ArrowSpawner arrowSpawner)
    {
        // The arrow is parented under the spawner's RectTransform, so it follows that button's
        // layout; Load hands it the spawner's tour data.
        RectTransform rectTransform = arrowSpawner.GetComponent<RectTransform>();
        GameObject arrowObj = Instantiate(arrowPopupPrefab, rectTransform);
        arrowObj.SetActive(true);
        ArrowPopup arrow = arrowObj.GetComponent<ArrowPopup>();
        arrow.Load(arrowSpawner);
        existingArrowPopups.Add(arrow);
        return arrow;
    }

    public void DestroyArrow(ArrowPopup arrow)
    {
        // An arrow that isn't tracked is left out of the list update, but its object is destroyed
        // either way.
        if (arrow != null && existingArrowPopups.Contains(arrow))
        {
            existingArrowPopups.Remove(arrow);
        }

        GameObject.Destroy(arrow.gameObject);
    }

    void ClosePanel()
    {
        // The panel is hidden before the queue is checked, so Display below sees it inactive and
        // shows the next message instead of queueing it again.
        modalPanelObject.SetActive(false);
        image.sprite = null;
        gifPlayer.gameObject.SetActive(false);

        if (pendingMessages.Count > 0)
        {
            MessageModel mm = pendingMessages[0];
            pendingMessages.Remove(mm);
            Display(mm.message, mm.sprite, mm.yesEvent, mm.noEvent, mm.cancelEvent, mm.yes, mm.no, mm.cancel, mm.headerText, mm.sfx, mm.gifFilename, mm.iconButton);
        }
        else
        {
            // The animator flag goes false only when nothing is queued, so it stays raised across
            // back-to-back messages.
            popupgirlAnimator.SetBool("isShown", false);
        }
    }
    /// <summary>
    /// Holds every Display argument, so ClosePanel can replay a message that arrived while another
    /// was open exactly as it was given.
    /// </summary>
    public struct MessageModel
    {
        public string message;
        public Sprite sprite;
        public UnityEngine.Events.UnityAction yesEvent;
        public UnityEngine.Events.UnityAction noEvent;
        public UnityEngine.Events.UnityAction cancelEvent;
        public string yes;
        public string no;
        public string cancel;
        public string headerText;
        public string sfx;
        public string gifFilename;
        public IconizeButton iconButton;

        public MessageModel(string message, Sprite sprite = null, UnityEngine.Events.UnityAction yesEvent = null, UnityEngine.Events.UnityAction noEvent = null, UnityEngine.Events.UnityAction cancelEvent = null, string yes = null, string no = null, string cancel = null, string headerText = "", string sfx = "", string gifFilename = "", IconizeButton iconButton = IconizeButton.None)
        {
            this.message = message;
            this.sprite = sprite;
            this.yesEvent = yesEvent;
            this.noEvent = noEvent;
            this.cancelEvent = cancelEvent;
            this.yes = yes;
            this.no = no;
            this.cancel = cancel;
            this.headerText = headerText;
            this.sfx = sfx;
            this.gifFilename = gifFilename;
            this.iconButton = iconButton;
        }
    }

    public void Display(string messageText, Sprite sprite = null, UnityEngine.Events.UnityAction yesEvent = null, UnityEngine.Events.UnityAction noEvent = null, UnityEngine.Events.UnityAction cancelEvent = null, string yes = null, string no = null, string cancel = null, string headerText = "", string sfx = "", string gifFilename = "", IconizeButton iconButton = IconizeButton.None)
    {
        // An open panel means this call is stored whole and nothing on screen changes until the
        // current message closes.
        if (modalPanelObject.activeInHierarchy)
        {
            MessageModel mm = new MessageModel(messageText, sprite, yesEvent, noEvent, cancelEvent, yes, no, cancel, headerText, sfx, gifFilename, iconButton);
            pendingMessages.Add(mm);
            return;
        }

        // The default empty sfx plays no sound.
        if (sfx != string.Empty)
            MasterAudio.PlaySound(sfx);

        popupgirlAnimator.SetBool("isShown", true);
        modalPanelObject.SetActive(true);
        for (int i = 0, l = iconButtons.Length; i < l; i++)
        {
            if (iconButtons[i] != null)
            {
                // For example, an iconButton whose int value is 2 shows only iconButtons[2] and
                // hides every other non-null entry.
                iconButtons[i].SetActive((int)iconButton == i);
            }
        }

        RectTransform imagePanelRT = imagePanel.GetComponent<RectTransform>();
        imagePanelRT.scaleFrom(.5f, Vector3.zero).easeType = EaseType.ElasticOut;
        // Base height is 300; a gif or a sprite adds 200, giving 500. When both are given the gif
        // wins and the sprite is not shown.
        float panelHeight = 300;

        if ((gifFilename != null) && (gifFilename.Length > 0))
        {
            gifPlayer.gameObject.SetActive(true);
            gifPlayer.FileName = gifFilename;
            gifPlayer.Init();
            panelHeight += 200f;
            image.sprite = null;
            image.gameObject.SetActive(false);
        }
        else if (sprite != null)
        {
            image.gameObject.SetActive(true);
            image.sprite = sprite;
            panelHeight += 200f;
        }
        else
        {
            image.sprite = null;
            image.gameObject.SetActive(false);
        }
        imagePanel.GetComponent<RectTransform>().sizeDelta = new Vector2(imagePanel.GetComponent<RectTransform>().sizeDelta.x, panelHeight);

        // Moving this object last among its siblings makes the UI draw it over them.
        transform.SetAsLastSibling();

        var gemsNumberLabel = "Gems";
        var coinsNumberLabel = "Coins";

        headerText = headerText.Replace("Gems", gemsNumberLabel);
        headerText = headerText.Replace("Coins", coinsNumberLabel);

        messageText = messageText.Replace("Gems", gemsNumberLabel);
        messageText = messageText.Replace("Coins", coinsNumberLabel);

        header.text = headerText;
        question.text = messageText;

        //Deal with Yes/No/Cancel
        if (yesEvent != null || yes != null)
        {
            string yesText = yesDefault;
            if (yes != null)
            {
                yesText = yes;
            }
            EnableButton(yesButton, true, yesText, yesEvent);
        }
        else
        {
            EnableButton(yesButton, false);
        }

        if (noEvent != null || no != null)
        {
            string noText = noDefault;
            if (no != null)
            {
                noText = no;
            }
            EnableButton(noButton, true, noText, noEvent);
        }
        else
        {
            EnableButton(noButton, false);
        }

        if (cancelEvent != null || cancel != null)
        {
            string cancelText = cancelDefault;
            if (cancel != null)
            {
                cancelText = cancel;
            }
            EnableButton(cancelButton, true, cancelText, cancelEvent);
        }
        else
        {
            EnableButton(cancelButton, false);
        }

        // Recorded after all setup, for the Escape check in LateUpdate.
        shownAtFrame = Time.frameCount;
    }

    void EnableButton(Button button, bool enable, string text = null, UnityEngine.Events.UnityAction actionEvent = null)
    {
        // Clears listeners added by earlier Display calls so a previous message's actions can't
        // fire. ClosePanel is added first, so it runs before the caller's action; if messages are
        // queued, the next one is already displayed when that action runs.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(ClosePanel);

        button.gameObject.SetActive(enable);

        //Deal with Yes/No/Cancel
        if (enable && text != null)
        {
            // Uses the first Text found under the button; a button without one keeps its current
            // label.
            Text btnText = button.gameObject.GetComponentInChildren<Text>();
            if (btnText != null)
            {
                btnText.text = text;
            }
        }

        if (actionEvent != null)
        {
            button.onClick.AddListener(actionEvent);
        }
    }
}
