/*
 * Checks small standalone scripts one at a time: particle effects that end themselves, terrain
 * texture sampling, the rate-us window and its star row, social buttons that open addresses, and
 * the UpdateSteps arithmetic. Each test sets up a scene, adds the objects it needs, advances
 * simulated time with Step, and asserts on the resulting state or on captured output.
 */
using System;
using System.Linq;
using TalroDor.VSRATE;
using UnityEngine;
using UnityEngine.UI;
using VelneTix.Utilites;
using Xunit;

public class ExtrasTests : GameTest
{
    [Fact]
    public void EffectsEndWhenTheirParticlesDie()
    {
        Load("menu");
        CFX_AutoDestructShuriken spark = Scenes.Add<CFX_AutoDestructShuriken>("Spark");
        CFX_AutoDestructShuriken smoke = Build<CFX_AutoDestructShuriken>("Smoke", e => e.OnlyDeactivate = true);
        ParticleSystem puff = Scenes.Add<ParticleSystem>("Puff", smoke.transform);
        Step(0.5f);
        // Comparison with null goes through Object's operator, so the spark counts as null only
        // once destroyed; it survives while its particles play.
        Assert.True(spark != null);
        spark.GetComponent<ParticleSystem>().Stop();
        smoke.GetComponent<ParticleSystem>().Stop();
        Step(0.5f);
        Assert.True(spark == null);
        // The plain effect is destroyed once its particles stop. The smoke stays active because
        // its child Puff is still playing.
        Assert.True(smoke.gameObject.activeSelf);
        puff.Stop();
        Step(0.5f);
        // With OnlyDeactivate set and every system stopped, the effect turns its object off
        // instead: inactive, yet not destroyed.
        Assert.False(smoke.gameObject.activeSelf);
        Assert.True(smoke != null);

        CFX_InspectorHelp help = Scenes.Add<CFX_InspectorHelp>("Help");
        help.Locked = true;
        // SendMessage reaches Unlock whatever its access level.
        help.gameObject.SendMessage("Unlock");
        Assert.False(help.Locked);
    }

    [Fact]
    public void TerrainGivesTheMixAndTheStrongestLayer()
    {
        Load("menu");
        Terrain terrain = Scenes.Add<Terrain>("Terrain");
        terrain.transform.position = new Vector3(-50, 0, -50);
        terrain.terrainData = new TerrainData { size = new Vector3(100, 10, 100) };
        // Alphamap indices are [z, x, layer] over a 10 by 10 grid covering the 100 by 100 terrain,
        // so each cell spans 10 units.
        float[,,] map = new float[10, 10, 3];
        map[7, 2, 1] = 0.3f;
        map[7, 2, 2] = 0.7f;
        map[0, 0, 1] = map[0, 0, 2] = 0.5f;
        terrain.terrainData.SetAlphamaps(0, 0, map);
        // (-25, 25) lies 25 units in x and 75 in z from the corner at (-50, -50), which falls in
        // cell [7, 2]; its weights come back unchanged.
        Assert.Equal(new[] { 0, 0.3f, 0.7f }, TerrainSurface.GetTextureMix(new Vector3(-25, 0, 25)));
        Assert.Equal(2, TerrainSurface.GetMainTexture(new Vector3(-25, 0, 25)));
        // Cell [0, 0] holds two equal weights of 0.5, and the expected 1 means the first of equal
        // weights wins. (40, 40) falls in an all-zero cell, which gives layer 0.
        Assert.Equal(1, TerrainSurface.GetMainTexture(new Vector3(-45, 0, -45)));
        Assert.Equal(0, TerrainSurface.GetMainTexture(new Vector3(40, 0, 40)));
    }

    [Fact]
    public void RateUsWindowButtonsAndStars()
    {
        Level(GameRegime.Story, 2);
        ButtonShowRatingWindows toggle = Build<ButtonShowRatingWindows>("RateToggle", b => b.text = Scenes.Add<Text>("RateLabel"));
        Step();
        Assert.Equal("Show Rating Windows", toggle.text.text);
        toggle.OnClicked();
        Step();
        Assert.True(RateUsManager.RateUsIsVisible());
        Assert.Equal("Hide Rating Windows", toggle.text.text);
        Scenes.Add<ButtonClose>("Close").OnClickedClose();
        Assert.False(RateUsManager.RateUsIsVisible());
        string log = Output(() =>
        {
            Scenes.Add<ButtonRateUs>("Rate").OnClikedRateUs();
            Scenes.Add<ButtonSendEmail>("Mail").OnClikedSendEmail();
        });
        Assert.Equal("OpenURL market://details?id=com.example.game\nOpenURL mailto:support@example.com\n", log);

        StarsManager stars = Build<StarsManager>("Stars", m => m.stars = Enumerable.Range(0, 5).Select(i => Scenes.Add<Image>("Star" + i).gameObject).ToArray());
        Assert.All(stars.stars, star => Assert.Equal(0, star.GetComponent<Image>().color.a));
        int rating = -1;
        StarsManager.OnNewratingEventHandler rated = index => rating = index;
        // The rating event is static, so the handler is removed right after the click to keep it
        // from firing in later tests.
        StarsManager.onNewratingEvent += rated;
        stars.OnClicked(2);
        StarsManager.onNewratingEvent -= rated;
        // Clicking index 2 sets the alpha of stars 0 through 2 to 1 and leaves the rest at 0; the
        // event passes the index itself.
        Assert.Equal(new[] { 1f, 1, 1, 0, 0 }, stars.stars.Select(star => star.GetComponent<Image>().color.a));
        Assert.Equal(2, rating);
        Assert.False(Scenes.Add<GraphicIgnoreRaycast>("Overlay").IsRaycastLocationValid(new Vector2(1, 2), Camera.main));
    }

    [Fact]
    public void SocialButtonsOpenTheirAddresses()
    {
        Load("menu");
        Build<GMSocialButtons>("Social", s =>
        {
            s.title = "Trucks";
            s.description = "Offroad";
            s.facebookButton = Scenes.Add<Button>("Facebook");
            s.vkButton = Scenes.Add<Button>("VK");
            s.privacyButton = Scenes.Add<Button>("Privacy");
        });
        Step();
        string log = Output(() =>
        {
            Scenes.Click("Facebook");
            Scenes.Click("VK");
            Scenes.Click("Privacy");
        });
        // Only the VK address gets the title and description appended; the privacy button opens an
        // empty address.
        Assert.Equal("OpenURL com.example.game\nOpenURL com.example.game&title=Trucks&description=Offroad\nOpenURL \n", log);
    }

    [Fact]
    public void UpdateStepsRecomputeTheFields()
    {
        UpdateSteps steps = Scenes.Add<UpdateSteps>("Steps");
        steps.Quotient = 3;
        steps.Remaining = 7;
        steps.UpdateStep01();
        Assert.Equal(new[] { 21140, 61881, 7, 7, 63420 }, new[] { steps.Accumulator, steps.LevelIndex, steps.Balance, steps.ItemCount, steps.Score });
        steps.SourceCount = 4;
        steps.Increment = 10;
        steps.UpdateStep02();
        Assert.Equal(4, steps.divisor);
        steps.UpdateStep04();
        Assert.Equal(2, steps.Share);
        steps.divisor = 0;
        // The DivideByZeroException shows that UpdateStep04 divides integers by divisor; float
        // division by zero would give infinity instead.
        Assert.Throws<DivideByZeroException>(steps.UpdateStep04);
    }
}
