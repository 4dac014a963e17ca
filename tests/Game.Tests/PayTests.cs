/*
 * Checks the Android pay gate and the channel-dependent menu buttons through the harness. Android
 * sets the platform and the channel string the native side returns. The tests build the HUD or
 * main menu, drive touches and native messages, and assert on the gate, the PlayerPrefs flag
 * "hasPay" and which buttons are shown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PayTests
{
    public PayTests() { World.Reset(); }

    static void Android(string channel)
    {
        Engine.SetPlatform(RuntimePlatform.Android);
        // The harness answers the native "getChannel" call with this string, so the game sees the
        // chosen channel.
        Engine.nativeAnswers["getChannel"] = channel;
    }

    [Fact]
    public void J37_TheGateStandsUntilAPaidAnswerComesThroughCallCSharp()
    {
        Android("xiaomi");
        HudScene.Build();
        GameObject left = HudScene.LeftTouch();
        CommonDialog dialog = HudScene.Dialog();
        // The gate sits at x = 3; ABI starts at 0 and becomes the current character so the gate
        // can stop it.
        FenvebexPay gate = HudScene.PayGate(3f, dialog);
        Character abi = HudScene.Abi(0f);
        SceneController.Get().curCharacter = abi;
        Engine.Step();
        Assert.True(gate.payObstacle.gameObject.activeSelf);

        // Walking right for 1.5 seconds leaves ABI stopped short of the gate, between 2 and 3.5,
        // with the pay dialog open.
        HudScene.Hold(left, new Vector3(60f, 0f, 0f), 1.5f);
        Assert.InRange(abi.transform.position.x, 2f, 3.5f);
        Assert.True(dialog.gameObject.activeSelf);
        Assert.Equal("请付费解锁剩余关卡", dialog.title.text);
        Engine.Run(0.5f);
        HudScene.Tap(dialog.confirm.gameObject);
        Engine.Run(0.5f);
        // Confirming issues the native pay call and closes the dialog, but the gate stays and
        // "hasPay" stays 0 until a result arrives.
        Assert.Contains("fenvebexPay", Engine.nativeCalls);
        Assert.False(dialog.gameObject.activeSelf);
        Assert.True(gate.payObstacle.gameObject.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("hasPay"));

        GameObject native = GameObject.Find("PlatformAsync");
        // The message is JSON whose "data" field is itself an escaped JSON string. A result code
        // of 1 leaves the gate up; code 0 sets "hasPay" to 1 and lowers it.
        native.SendMessage("CallCSharp", "{\"method\":\"OnPayResult\",\"data\":\"{\\\"code\\\":1}\"}");
        Assert.True(gate.payObstacle.gameObject.activeSelf);
        native.SendMessage("CallCSharp", "{\"method\":\"OnPayResult\",\"data\":\"{\\\"code\\\":0}\"}");
        Assert.Equal(1, PlayerPrefs.GetInt("hasPay"));
        Assert.False(gate.payObstacle.gameObject.activeSelf);
        HudScene.Hold(left, new Vector3(60f, 0f, 0f), 1f);
        // With the gate down the same walk now carries ABI past x = 4.
        Assert.True(abi.transform.position.x > 4f);
    }

    [Theory]
    [InlineData(false, "xiaomi", 0)]
    [InlineData(true, "google", 0)]
    [InlineData(true, "xiaomi", 1)]
    public void J37_TheGateIsDownOffAndroidOutsideChinaOrOncePaid(bool android, string channel, int hasPay)
    {
        // Each row lowers the gate for a different reason: not on Android, a channel the gate does
        // not apply to, or an earlier payment saved in "hasPay".
        if (android) Android(channel);
        PlayerPrefs.SetInt("hasPay", hasPay);
        HudScene.Build();
        FenvebexPay gate = HudScene.PayGate(3f, HudScene.Dialog());
        Engine.Step();
        Assert.False(gate.payObstacle.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(null, true, true)]
    [InlineData("xiaomi", true, true)]
    [InlineData("huawei1", true, false)]
    [InlineData("google", false, false)]
    public void J09_TheAgeRatingAndPrivacyButtonsFollowTheChannel(string channel, bool cadpa, bool privacy)
    {
        // A null channel means the platform is never set to Android; in that case both buttons
        // show.
        if (channel != null) Android(channel);
        MainUIController menu = MainScene.Build();
        Engine.Step();
        Assert.Equal(cadpa, menu.cadpaTs.gameObject.activeSelf);

        // The privacy button lives in the settings menu of the in-game HUD, so a story scene is
        // loaded and the menu opened before checking it.
        SceneManager.LoadScene("Scene_02");
        Engine.Step();
        HudScene.Build();
        UIController hud = HudScene.Menu();
        Engine.Step();
        HudScene.Tap(hud.settingControl.openMenu.gameObject);
        // One second lets the settings menu finish opening before its Privacy child is read.
        Engine.Run(1f);
        GameObject button = hud.settingControl.detailMenu.transform.Find("Privacy").gameObject;
        Assert.Equal(privacy, button.activeSelf);
    }
}
