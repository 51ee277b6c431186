/*
 * Checks the player model's looks. The skin setter applies the chosen skin texture and
 * attachments, and the model swaps materials for control mode and water and trades hover effects
 * for the wheel. Tints fade over time, and an explosion throws pieces that Show puts back. The
 * constructor builds one model with a body, a wheel, two attachments, one of each effect and a
 * player, selects skin 1 and runs one frame before every test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest
{
    readonly SkinSetter setter;
    readonly PlayerModel model;
    readonly MeshRenderer body, wheel;
    readonly Texture[] skins = { new Texture(), new Texture() };
    readonly AudioClip blast = new AudioClip();
    readonly int colorId = Shader.PropertyToID("_Color");

    public PlayerTests()
    {
        setter = Add<SkinSetter>("Car");
        model = Add<PlayerModel>("Model", setter);
        model.defaultMat = new Material((Shader)null);
        model.hoverMat = new Material((Shader)null);
        model.swimMat = new Material((Shader)null);
        body = Add<MeshRenderer>("Body", model);
        body.sharedMaterial = model.defaultMat;
        // This local position is what Show must restore after an explosion.
        body.transform.localPosition = new Vector3(0, 1, 0);
        wheel = Add<MeshRenderer>("Wheel", model);
        model.wheelMeshes = new[] { wheel };
        model.attachedObjs = new[] { Add<MeshRenderer>("Hat", model).gameObject, Add<MeshRenderer>("Cape", model).gameObject };
        ParticleSystem[] Fx(string name) => new[] { Add<ParticleSystem>(name, model) };
        (model.groundFX, model.blasterFX, model.hoverFX) = (Fx("Ground"), Fx("Blaster"), Fx("Hover"));
        (model.waterFX, model.waterFlapFX) = (Fx("Water"), Fx("Flap"));
        model.hoverFlares = new[] { Add<SpriteRenderer>("Flare", model) };
        Add<Animator>("Anim", model);
        model.player = Add<Player>("Player", setter);
        model.player.endBlastSnd = blast;
        // Each skin shows one attachment: skin 0 the hat and skin 1 the cape, which the Shown
        // arrays check.
        game.customization.skins = new[]
        {
            new Customization.Skin { texture = skins[0], attachments = new[] { 0 } },
            new Customization.Skin { texture = skins[1], attachments = new[] { 1 } },
        };
        game.options.skinIdx = 1;
        Wake();
        Engine.Frame(dt);
    }

    /// <summary>
    /// Reads the skin texture from whatever material the body uses at the moment.
    /// </summary>
    Texture Skin() => body.sharedMaterial.GetTexture("_MainTex");
    bool[] Shown() => model.attachedObjs.Select(o => o.activeSelf).ToArray();

    [Fact]
    public void SkinSetterDressesTheModelInHoverLook()
    {
        // After setup the model is in hover look: skin 1 and its cape, no wheel, hover effects and
        // flares on, ground effects off.
        Assert.Same(skins[1], Skin());
        Assert.Equal(new[] { false, true }, Shown());
        Assert.False(wheel.enabled);
        Assert.True(model.hoverFX[0].isPlaying && model.hoverFlares[0].enabled);
        Assert.False(model.groundFX[0].isPlaying);
        setter.SetSkinMaterial(0);
        Assert.Same(skins[0], Skin());
        Assert.Equal(new[] { true, false }, Shown());
    }

    [Fact]
    public void ModelLooksFollowModeWaterAndTint()
    {
        model.SetMaterialForMode(Player.ControlType.TAP_HOVER, false);
        Assert.Same(model.hoverMat, body.sharedMaterial);
        // In water the body gets a material other than swimMat itself that still carries the skin
        // texture; leaving the water likewise gives one other than defaultMat.
        model.SetMaterialForMode(Player.ControlType.TAP_JUMP, true);
        Assert.NotSame(model.swimMat, body.sharedMaterial);
        Assert.Same(skins[1], Skin());
        model.SetMaterialForMode(Player.ControlType.TAP_JUMP, false);
        Assert.Same(skins[1], Skin());
        Assert.NotSame(model.defaultMat, body.sharedMaterial);

        model.SwitchWheel();
        Assert.True(wheel.enabled);
        Assert.False(model.hoverFX[0].isPlaying || model.hoverFlares[0].enabled);
        model.ResetFX();
        Assert.True(model.groundFX[0].isPlaying);
        // The end blast turns hover effects on and ground effects off, and plays endBlastSnd from
        // an AudioSource placed at the player's position.
        model.PlayEndBlast();
        Assert.True(model.hoverFX[0].isPlaying);
        Assert.False(model.groundFX[0].isPlaying);
        Assert.Equal(model.player.transform.position, Object.FindObjectsOfType<AudioSource>().Single(a => a.clip == blast).transform.position);

        model.ResetColor();
        // White to red over 0.5 seconds: at 0.25 green is halfway, 1 down to 0.5, and after 0.75
        // the colour is fully red.
        model.SetTintOverride(new Color(1, 0, 0), 0.5f);
        Run(0.25f);
        Assert.Equal(0.5f, body.sharedMaterial.GetColor(colorId).g, 1);
        Run(0.5f);
        Assert.Equal(new Color(1, 0, 0), body.sharedMaterial.GetColor(colorId));
        model.ResetColor();
        Assert.Equal(Color.white, body.sharedMaterial.GetColor(colorId));
        model.Hide();
        Assert.False(model.gameObject.activeSelf);

        // A second model with no hover or swim materials and no attachments; the test passes only
        // if tinting and resetting it throw nothing.
        var noSwim = Add<PlayerModel>("NoSwimMat", model);
        (noSwim.defaultMat, noSwim.attachedObjs) = (model.defaultMat, new GameObject[0]);
        model.Show();
        noSwim.SetTintOverride(new Color(1, 0, 0));
        Run(0.5f);
        noSwim.ResetColor();
    }

    [Fact]
    public void ExplosionThrowsPiecesAndShowPutsThemBack()
    {
        // Explode detaches the body from the model and disables the animator.
        model.Explode();
        Assert.Null(body.transform.parent);
        Assert.False(model.GetComponentInChildren<Animator>().enabled);
        // 180 steps of 1/60 second simulate three seconds of flight, enough to drop the body below
        // y -10.
        for (int i = 0; i < 180; i++) model.RunExplosion(1 / 60f);
        Assert.True(body.transform.position.y < -10);
        model.Show();
        Assert.Same(model.transform, body.transform.parent);
        Assert.Equal(new Vector3(0, 1, 0), body.transform.localPosition);
        Assert.True(model.GetComponentInChildren<Animator>().enabled);
    }
}
