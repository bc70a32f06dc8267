/*
 * Exercises single effect and UI components on bare objects inside a Game scope, moving the engine
 * forward in fixed steps. The slash effects are built as pooled prefabs and checked to run their
 * end action after their clip and then return to the pool. The sprite effect, text window and
 * button colour helper are called directly. The damage popup is checked in the saved Play scene.
 * Each test wraps its work in a using block, so the Game is disposed even when an assertion
 * throws.
 */
using System;
using UnityEngine;
using Xunit;
using static Build;

public class PartsTests
{
    /// <summary>
    /// Steps the engine by Host.Step while the running total is below the given seconds, so the
    /// time simulated is the span rounded up to whole steps.
    /// </summary>
    static void Frames(float seconds)
    {
        for (float t = 0; t < seconds; t += Host.Step) EngineHost.Step(Host.Step);
    }

    /// <summary>
    /// Runs once for each effect type; each must be an AnimatorCompleted2DToPool, because the
    /// fetched component is cast to that type.
    /// </summary>
    [Theory]
    [InlineData(typeof(Slash)), InlineData(typeof(SlashSub))]
    public void SlashEffectsRunTheirEndActionAndGoBackToThePool(Type type)
    {
        using (new Game("Ending"))
        {
            var prefab = EngineHost.BuildPrefab(() =>
            {
                var go = Obj("斬撃");
                var anim = Clips(Add<Animator>(go), "斬撃", Clip(0.2f, false, 0.2f, "Completed"));
                Fill(go.AddComponent(type), "anima", anim, "anima_name", "斬撃");
                return go;
            });
            // The effect is taken from the pool rather than instantiated, which is what lets the
            // last assertion expect this same object back.
            var effect = (AnimatorCompleted2DToPool)ObjectPool.GetGameObject(prefab).GetComponent(type);
            bool ended = false;
            effect.StartUp(() => ended = true);
            // After 0.1 seconds the end action must not have run yet; 0.3 seconds in total must be
            // enough for it to run.
            Frames(0.1f);
            Assert.False(ended);
            Frames(0.2f);
            Assert.True(ended);
            Assert.False(effect.gameObject.activeSelf);
            // Asking the pool for the prefab again must return the same deactivated object, so the
            // effect released itself instead of being destroyed.
            Assert.Same(effect.gameObject, ObjectPool.GetGameObject(prefab));
        }
    }

    [Fact]
    public void SpriteEffectIsPlacedAndItsEndActionRuns()
    {
        using (new Game("Ending"))
        {
            var parent = Obj("Parent", null, true, 5, 0).transform;
            var effect = Add<UI2DSpriteAnimationCompleted>(Obj("Effect"), "sprite", Add<UI2DSprite>(Obj("Sprite")));
            bool ended = false;
            // StartUp is called by name with a position, a parent transform and the end action, in
            // that order; the end action runs later, not here.
            EngineHost.Call(effect, "StartUp", new object[] { new Vector3(1, 2, 0), parent, (Action)(() => ended = true) });
            Assert.Equal(new Vector3(1, 2, 0), effect.Position);
            Assert.Same(parent, effect.Parent);
            // AnimationCompleted is called directly, so the end action is checked without stepping
            // any frames.
            effect.AnimationCompleted();
            Assert.True(ended);
        }
    }

    [Fact]
    public void TextWindowPlaysOnlyForTextAndNotWhilePlaying()
    {
        using (new Game("Ending"))
        {
            var go = Obj("Window");
            var anim = Clips(Add<Animation>(go), "表示", Clip(1f, false));
            anim.clipName = "表示";
            var window = Fill(new GUITextWindow(), "anima", anim, "send_label", Add<UILabel>(go));
            // An empty text must not start the display animation.
            window.SendLabel = string.Empty;
            Assert.False(anim.isPlaying);
            window.SendLabel = "こんにちは";
            Assert.True(anim.isPlaying);
            // The second text arrives 0.5 seconds into the 1-second clip while it is still
            // playing; it must not restart the clip, which has stopped by 1.1 seconds, yet the
            // label still takes the new text.
            Frames(0.5f);
            window.SendLabel = "さようなら";
            Frames(0.6f);
            Assert.False(anim.isPlaying);
            Assert.Equal("さようなら", window.SendLabel);
        }
    }

    [Fact]
    public void ButtonColourSetsHoverAndPressedOnlyInTheirModes()
    {
        using (new Game("Ending"))
        {
            var go = Obj("Button");
            var button = Add<UIButton>(go);
            var label = Add<UILabel>(Obj("Label", go.transform));
            var buttons = Add<NGUIButtons>(go, "button", button, "label", label);
            // With no mode, SetColor changes the default colour and the label colour, and hover
            // stays white.
            buttons.SetColor(Color.red);
            Assert.Equal(Color.red, button.defaultColor);
            Assert.Equal(Color.white, button.hover);
            Assert.Equal(Color.red, label.color);
            // Pressed mode changes only the pressed colour, so hover is still white.
            buttons.SetColor(Color.red, NGUIButtons.ColorMode.Pressed);
            Assert.Equal(Color.white, button.hover);
            Assert.Equal(Color.red, button.pressed);
            // All mode reaches the pressed colour too, so white replaces the earlier red.
            buttons.SetColor(Color.white, NGUIButtons.ColorMode.All);
            Assert.Equal(Color.white, button.pressed);
        }
    }

    [Fact]
    public void DamageLettersPopInFadeAndGoBack()
    {
        using (var game = Game.Saved("Play"))
        {
            game.Ready();
            var popup = (PopupDamageGen)UnityEngine.Object.FindObjectOfType(typeof(PopupDamageGen));
            popup.Popup(Vector2.zero, "123");
            Frames(0.1f);
            // Each digit of "123" becomes its own Letter clone, and the second digit is nested
            // under the first, so the paths show that chain.
            Game.Has(game.Screen, "HUD/DamagePopup/Letter(Clone): \"1\"", "HUD/DamagePopup/Letter(Clone)/Letter(Clone): \"2\"");
            // After 1.6 seconds in all, no letter is left on screen and every NumberTextScript
            // reports that it has finished.
            Frames(1.5f);
            Assert.DoesNotContain("Letter(Clone)", game.Screen);
            Assert.All(EngineHost.All<NumberTextScript>(), n => Assert.True(n.IsFinish));
        }
    }
}
