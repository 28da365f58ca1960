/*
 * Shows queued messages, either text or a texture, one at a time. Each message slides in from the
 * right, holds, then slides out to the left. Add appends a message with an optional hide callback
 * and asks hud to start the queue only when the queue was empty. MessageAnimation is a coroutine
 * that works on the head entry; when finished it removes that entry and asks hud again while
 * entries remain, so messages chain. Start must run before Render so the text style is set, and
 * hud must be assigned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MessageQueue : GUIComponent
{
    public MinigolfHUD hud;
    public delegate void OnMessageHide();

    /// <summary>
    /// Holds either text or a texture; MessageAnimation checks text for null to decide which one to
    /// show.
    /// </summary>
    private struct Message
    {
        public string text;
        public Texture2D texture;

        public Message(string text)
        {
            this.text = text;
            this.texture = null;
        }

        public Message(Texture2D texture)
        {
            this.text = null;
            this.texture = texture;
        }
    }

    /// <summary>
    /// Each message is paired with its hide callback. The head entry is the one currently
    /// animating, and Render draws only while the list is non-empty.
    /// </summary>
    private List<Pair<Message, MessageQueue.OnMessageHide>> messageQueue = new List<Pair<Message, MessageQueue.OnMessageHide>>();
    /// <summary>
    /// Total hold time in seconds, split into ten waits so a discard can cut it short.
    /// </summary>
    public float messageQueueTime = 3.0f;
    private AnimationCurve easyIn = MathUtil.EasyIn;
    private AnimationCurve easyOut = MathUtil.EasyOut;
    private GUITextComponent textComponent = new GUITextComponent();
    private GUITextureComponent textureComponent = new GUITextureComponent();
    private GUITransform transform = new GUITransform();
    /// <summary>
    /// Set by DiscardMessage and checked between hold slices, so the hold ends within a tenth of
    /// messageQueueTime.
    /// </summary>
    private bool discardMessage = false;

    public MessageQueue()
    {
    }

    public void Start()
    {
        textComponent.GuiStyle = hud.fontSmall.label;
        textComponent.ShadowWidth = 2;
        textComponent.ForegroundColor = ColorConstants.DARK_GRAY;
        transform.Child = textComponent;

        // On the iPhone the style is replaced with a larger font, loaded by name.
        if (iOSGUI.isIPhone())
        {
            GUISkin fontSkin = Resources.Load("iOS_FontLargeOrange", typeof(GUISkin)) as GUISkin;
            var guiStyle = new GUIStyle(fontSkin.label);
            guiStyle.font = Resources.Load("futurastdcondensedextrabd_iOS_40", typeof(Font)) as Font;
            textComponent.GuiStyle = guiStyle;
        }
    }

    public override void Render()
    {
        GUI.depth = 0;

        if (messageQueue.Count > 0)
        {
            DrawMessage();
        }
    }

    private void DrawMessage()
    {
        if (iOSGUI.isIPhone())
        {
            // Changes hud's shared messagePosition on every draw, not just once.
            hud.messagePosition.height = 240;
        }
        // Read from hud on each draw, so changes to hud's message position take effect
        // immediately.
        textComponent.Position = hud.messagePosition.GetRect();
        transform.Render();
    }

    public void Add(Texture2D message, MessageQueue.OnMessageHide onMessageHide)
    {
        discardMessage = false;

        var newMessage = new Message(message);
        var newMessageParams = new Pair<Message, MessageQueue.OnMessageHide>(newMessage, onMessageHide);
        messageQueue.Add(newMessageParams);

        // A count of 1 means the queue was empty and no animation is running; otherwise the
        // running animation picks up the new entry when it finishes.
        if (messageQueue.Count == 1)
        {
            hud.StartMessageQueue();
        }
    }

    public void Add(string message, MessageQueue.OnMessageHide onMessageHide)
    {
        discardMessage = false;

        var newMessage = new Message(message);
        var newMessageParams = new Pair<Message, MessageQueue.OnMessageHide>(newMessage, onMessageHide);
        messageQueue.Add(newMessageParams);

        if (messageQueue.Count == 1)
        {
            hud.StartMessageQueue();
        }
    }

    public IEnumerator MessageAnimation()
    {
        Pair<Message, MessageQueue.OnMessageHide> currentMessage = messageQueue[0];
        // A discard ends only the message on screen, so each message starts with the flag cleared.
        discardMessage = false;

        if (currentMessage.first.text != null)
        {
            textComponent.Text = currentMessage.first.text;
            transform.Child = textComponent;
        }
        else
        {
            textureComponent.TextureImage = currentMessage.first.texture;
            // Centres the texture horizontally at hud's message y, using the texture's own size.
            textureComponent.Position = new Rect((GUIScreen.width - textureComponent.TextureImage.width) / 2f,
                    hud.messagePosition.GetRect().y, textureComponent.TextureImage.width, textureComponent.TextureImage.height);
            transform.Child = textureComponent;
        }

        float screenWidth = GUIScreen.width;

        // Slide in: x is easyOut.Evaluate(i) times the screen width as i steps from 1 toward 0,
        // one step per 0.04 seconds (about 0.4 seconds in total).
        for (float i = 1.0f; i >= 0.0f; i -= 0.1f)
        {
            transform.Position = new Vector3(easyOut.Evaluate(i) * screenWidth, 0, 0);
            yield return new WaitForSeconds(0.04f);
        }

        // Snaps to zero, since stepping i by 0.1 in floating point may not land exactly on the
        // final position.
        transform.Position = Vector3.zero;

        // With the default 3 seconds, this is up to ten waits of 0.3 seconds each; a discard stops
        // the hold after the current wait.
        for (var i = 0; i < 10 && !discardMessage; ++i)
        {
            yield return new WaitForSeconds(messageQueueTime / 10);
        }

        for (float i = 1.0f; i >= 0.0f; i -= 0.1f)
        {
            // Slide out: x goes from 0 toward minus the screen width as 1 - easyIn.Evaluate(i)
            // grows.
            transform.Position = new Vector3(-(1 - easyIn.Evaluate(i)) * screenWidth, 0, 0);
            yield return new WaitForSeconds(0.04f);
        }

        // The callback runs while the message is still at the head. An Add from inside the
        // callback sees a count above 1 and does not restart the queue; the check below starts the
        // new message instead.
        if(currentMessage.second != null)
        {
            currentMessage.second();
        }
        // DiscardMessageAndClearQueue keeps this message at the head, so it is the one removed.
        if (messageQueue.Count > 0)
        {
            messageQueue.RemoveAt(0);
        }
        // Starts the next message, including any added during this one.
        if (messageQueue.Count > 0)
        {
            hud.StartMessageQueue();
        }
        yield return 0;
    }

    public void DiscardMessage()
    {
        // Only shortens the hold; the slide-out and callback still run.
        discardMessage = true;
    }

    /// <summary>
    /// Clears pending messages and ends the current one early. The message on screen stays at the
    /// head, so it still slides out, runs its callback and chains any message added meanwhile.
    /// </summary>
    public void DiscardMessageAndClearQueue()
    {
        // Index 0 is kept because it is the message currently animating.
        if (messageQueue.Count > 1)
        {
            messageQueue.RemoveRange(1, messageQueue.Count - 1);
        }
        DiscardMessage();
    }
}
