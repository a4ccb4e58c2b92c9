/*
 * Drives the menu-scene scripts through whole frames of 0.02 s and checks their visible effects.
 * The bubble tests look at position, scale and facing, and at when each object is destroyed, which
 * this engine loop applies at the end of a frame. BubbleFloating's height is read at quarter
 * points of its cycle. GameTimer is checked by its text and elapsed time across a pause,
 * ClosePanel by the panel's active flag, and PersistentSelectedButton by the EventSystem's
 * selection and each button's colours.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MenuTests : EngineTest
{
    [Fact]
    public void BubbleVisual_MovesSlowsGrowsFacesTheCamera_AndDies()
    {
        // The camera sits 5 units along x, off the bubbles' path along z.
        GameObject camera = Make("Camera", new Vector3(5f, 0f, 0f));
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        BubbleVisual bubble = Make("Bubble").AddComponent<BubbleVisual>();
        bubble.Initialize(Vector3.zero, Vector3.forward, 10f, 5f, 2f);
        BubbleVisual shortRange = Make("ShortRange").AddComponent<BubbleVisual>();
        shortRange.maxDistance = 1f;
        shortRange.Initialize(Vector3.zero, Vector3.forward, 10f, 0f, 2f);
        BubbleVisual shortLived = Make("ShortLived").AddComponent<BubbleVisual>();
        shortLived.Initialize(Vector3.zero, Vector3.forward, 1f, 0f, 0.1f);

        // 10 frames are 0.2 s, after which the bubble lies 1.8 to 1.99 along z.
        Run(10);
        float firstStretch = bubble.transform.position.z;
        Assert.InRange(firstStretch, 1.8f, 1.99f);
        Assert.True(bubble.transform.localScale.x > 0.5f);
        // LookAt turns the forward axis to the camera, then the half turn shows the front.
        Assert.Equal(-1f, Vector3.Dot(bubble.transform.forward, (camera.transform.position - bubble.transform.position).normalized), 3);
        // shortRange, limited to 1 unit, and shortLived, whose last Initialize argument is 0.1
        // where the bubble's is 2, are both gone within these 0.2 s.
        Assert.True(shortRange == null);
        Assert.True(shortLived == null);
        Assert.False(bubble == null);

        Run(10);
        // The second 10 frames add less than the first 10 frames minus 0.1, so the bubble is
        // slowing.
        Assert.True(bubble.transform.position.z - firstStretch < firstStretch - 0.1f);
        // By 120 frames, 2.4 s in all, the bubble is gone.
        Run(100);
        Assert.True(bubble == null);
    }

    [Fact]
    public void Bubble_IsPushedAlongX_AndDiesAfterItsCooldownFrames()
    {
        Bubble bubble = Make("Bubble").AddComponent<Bubble>();
        (bubble.rigidbodyBubble, bubble.forcePulse, bubble.cooldown) = (bubble.gameObject.AddComponent<Rigidbody>(), 2f, 10f);

        // Nine frames keep it alive, and it moves along +x only.
        Run(9);
        Assert.False(bubble == null);
        Assert.True(bubble.transform.position.x > 0f);
        Assert.Equal(0f, bubble.transform.position.z);
        // The tenth frame destroys it, so a cooldown of 10 here means 10 frames, not the 500
        // frames that 10 s would take.
        Run(1);
        Assert.True(bubble == null);
    }

    [Fact]
    public void BubbleFloating_EasesUpAndDownAgain()
    {
        BubbleFloating bubble = Make("Floating").AddComponent<BubbleFloating>();
        (bubble.DownPos, bubble.UpPos, bubble.moveSpeed) = (Make("Down").transform, Make("Up", new Vector3(0f, 2f, 0f)).transform, Mathf.PI);

        // The heights fit y = 1 - cos(π·t) between the ends at 0 and 2: 1 at 0.5 s (25 frames), 2
        // at 1 s, 0 at 2 s and 1 again at 2.5 s.
        Run(25);
        // The middle of the swing is checked to one decimal place, the ends to four.
        Assert.Equal(1f, bubble.transform.position.y, 1);
        Run(25);
        Assert.Equal(2f, bubble.transform.position.y, 4);
        Run(50);
        Assert.Equal(0f, bubble.transform.position.y, 4);
        Run(25);
        Assert.Equal(1f, bubble.transform.position.y, 1);
    }

    [Fact]
    public void GameTimer_CountsInMinutesAndSeconds_PausesAndResumes()
    {
        GameTimer timer = Make("Timer").AddComponent<GameTimer>();
        timer.timerText = Make("Text").AddComponent<TMPro.TextMeshProUGUI>();

        // 3100 frames are 62 s, shown as 01:02; the timer counts without any StartTimer call.
        Run(3100);
        Assert.Equal("01:02", timer.timerText.text);
        timer.StopTimer();
        // The 2 s spent stopped are not counted.
        Run(100);
        Assert.Equal(62f, timer.GetElapsedTime(), 2);
        timer.StartTimer();
        // 50 more frames add 1 s, giving 63.
        Run(50);
        Assert.Equal(63f, timer.GetElapsedTime(), 2);
        Assert.Equal("01:03", timer.timerText.text);
    }

    [Fact]
    public void ClosePanel_HidesThePanelOnItsButtonOrOnEscape()
    {
        GameObject panel = Make("Panel");
        ClosePanel closer = Make("Canvas").AddComponent<ClosePanel>();
        (closer.panel, closer.closeButton) = (panel, Make("Close", default, panel).AddComponent<Button>());
        Run(1);

        // onClick is fired directly, with no input involved.
        closer.closeButton.onClick.Invoke();
        Assert.False(panel.activeSelf);
        panel.SetActive(true);
        // Escape held in a frame that follows one with no keys reads as a fresh press to
        // GetKeyDown.
        Run(1, KeyCode.Escape);
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void PersistentSelectedButton_MovesAndWrapsTheSelection_OnlyTheSelectedLooksSelected()
    {
        Make("EventSystem").AddComponent<EventSystem>();
        PersistentSelectedButton menu = Make("Menu").AddComponent<PersistentSelectedButton>();
        menu.buttons = new Button[3];
        for (int i = 0; i < 3; i++)
        {
            menu.buttons[i] = Make("Button" + i).AddComponent<Button>();
            menu.buttons[i].colors = new ColorBlock { normalColor = Color.white, selectedColor = Color.yellow };
        }
        // After one frame the first button is selected.
        Run(1);
        Assert.Equal("Button0", EventSystem.current.currentSelectedGameObject.name);

        (KeyCode key, int selected)[] steps = { (KeyCode.S, 1), (KeyCode.DownArrow, 2), (KeyCode.S, 0), (KeyCode.Z, 2), (KeyCode.UpArrow, 1) };
        // Down (S or DownArrow) moves to the next button and up (Z or UpArrow) to the previous
        // one, wrapping at both ends: down from 2 goes to 0 and up from 0 goes to 2.
        foreach ((KeyCode key, int selected) in steps)
        {
            // Each key is held for one frame and then released for one, so every step's key reads
            // as a new press.
            Run(1, key);
            Run(1);
            Assert.Equal("Button" + selected, EventSystem.current.currentSelectedGameObject.name);
            // Only the selected button's normalColor takes its selectedColor, yellow; the others
            // keep white.
            for (int i = 0; i < 3; i++)
                Assert.Equal(i == selected ? Color.yellow : Color.white, menu.buttons[i].colors.normalColor);
        }

        // With the selection cleared, the script selects Button1 again, the last button it chose.
        EventSystem.current.SetSelectedGameObject(null);
        Run(1);
        Assert.Equal("Button1", EventSystem.current.currentSelectedGameObject.name);
    }
}
