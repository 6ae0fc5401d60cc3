/*
 * Tests small scene scripts one at a time, each on bare objects without Boot, run for a few
 * frames. They cover camera switching and culling, texture animation, rotation, random removal,
 * prefab and loft building, remembered list centering, the on-screen debug log and a key-driven
 * sprite.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SceneHelperTests : GameTest
{
    [Fact]
    public void CameraManagerCyclesUntilChangeViewTakesOver()
    {
        CameraManager manager = Obj("Cameras").AddComponent<CameraManager>();
        manager.cameras = new[] { Obj("A"), Obj("B", null, false) };
        // 41 frames of 0.2 s (8.2 s) switch from camera A to B; after ChangeView, 10 s more leave
        // A active and B hidden.
        Frames(41, 0.2f);
        Assert.True(manager.cameras[1].activeSelf && !manager.cameras[0].activeSelf);
        manager.ChangeView(Obj("ChangeView"));
        Frames(50, 0.2f);
        Assert.True(manager.cameras[0].activeSelf && !manager.cameras[1].activeSelf);
    }

    [Fact]
    public void CameraFarClipAdjustSetsItsLayersDistances()
    {
        // Only the listed layers 9 and 12 get the 300 distance; layer 0 keeps 0, which means the
        // camera's far clip plane.
        Camera camera = Obj("Camera").AddComponent<Camera>();
        CameraFarClipAdjust adjust = camera.gameObject.AddComponent<CameraFarClipAdjust>();
        adjust._layerNumbers = new List<int> { 9, 12 };
        adjust._distance = 300;
        Host.Frame(0.02f);
        Assert.Equal(new[] { 0f, 300f, 300f }, new[] { camera.layerCullDistances[0], camera.layerCullDistances[9], camera.layerCullDistances[12] });
    }

    /// <summary>
    /// A renderer with its own material, whose texture offsets the animation tests read.
    /// </summary>
    static Material Textured()
    {
        Renderer renderer = Obj("Textured").AddComponent<Renderer>();
        renderer.material = new Material();
        return renderer.material;
    }

    [Fact]
    public void AnimateTileTextureStepsOneFrameAtItsRate()
    {
        Material material = Textured();
        // The type is looked up by name in the assembly that holds RotateRotor. One frame moves
        // the offset to 0.125, and four more frames move it to 0.25.
        GameObject.Find("Textured").AddComponent(typeof(RotateRotor).Assembly.GetType("AnimateTileTexture"));
        Host.Frame(0.02f);
        Assert.Equal(0.125f, material.GetTextureOffset("_MainTex").y);
        Frames(4);
        Assert.Equal(0.25f, material.GetTextureOffset("_MainTex").y);
    }

    [Fact]
    public void AnimateHorizontalTexturePansOverTwoSeconds()
    {
        Material material = Textured();
        GameObject.Find("Textured").AddComponent<AnimateHorizontalTexture>();
        // At 0.5 s the offset is 0.25, a quarter of a two-second pan; 2 s later it is back at the
        // same 0.25.
        Frames(5, 0.1f);
        Assert.Equal(0.25f, material.GetTextureOffset("_MainTex").x, 3);
        Frames(20, 0.1f);
        Assert.Equal(0.25f, material.GetTextureOffset("_MainTex").x, 3);
    }

    [Fact]
    public void RotateRotorTurnsAThousandDegreesASecond()
    {
        GameObject rotor = Obj("Rotor");
        rotor.AddComponent<RotateRotor>();
        // Five frames of 0.02 s are 0.1 s, so at 1000 degrees a second the rotor turns 100
        // degrees.
        Frames(5);
        Assert.Equal(100f, rotor.transform.localEulerAngles.z, 2);
    }

    [Fact]
    public void RandomDestroyKeepsAboutHalf()
    {
        List<GameObject> objects = Enumerable.Range(0, 200).Select(i => Obj("Tree")).ToList();
        objects.ForEach(o => o.AddComponent<RandomDestroy>());
        Host.Frame(0.02f);
        // The range of 60 to 140 out of 200 leaves room for the random draws.
        Assert.InRange(objects.Count(o => o != null), 60, 140);
    }

    [Fact]
    public void BuildPrefabPutsItsPrefabInItsPlace()
    {
        GameObject parent = Obj("Forest");
        GameObject spot = Obj("Tree", parent, false);
        spot.transform.position = new Vector3(1, 2, 3);
        spot.AddComponent<BuildPrefab>();
        spot.SetActive(true);
        // One frame later the forest holds a single child named Tree at z 3, whose Trunk has a
        // BoxCollider.
        Host.Frame(0.02f);
        Transform tree = parent.transform.GetChild(0);
        Assert.Equal(1, parent.transform.childCount);
        Assert.Equal("Tree", tree.name);
        Assert.Equal(3f, tree.position.z);
        Assert.NotNull(tree.FindChild("Trunk").GetComponent<BoxCollider>());
    }

    [Fact]
    public void LoftInstantiateHandsItsLoftToTheScatterAndStopsBoth()
    {
        GameObject prefab = Obj("Scatter");
        prefab.AddComponent<MegaShapeLoft>();
        prefab.AddComponent<MegaLoftLayerScatter>();
        MegaShapeLoft loft = Obj("Loft").AddComponent<MegaShapeLoft>();
        LoftInstantiate instantiate = Obj("Instantiate", Obj("Track"), false).AddComponent<LoftInstantiate>();
        instantiate._prefab = prefab;
        instantiate._loft = loft;
        // Activation clones the prefab at once as Scatter(Clone) and hands the scatter the loft.
        // 2.1 s later the scatter and its loft are disabled and LoftInstantiate is gone.
        instantiate.gameObject.SetActive(true);
        MegaLoftLayerScatter scatter = GameObject.Find("Scatter(Clone)").GetComponent<MegaLoftLayerScatter>();
        Assert.Same(loft, scatter.surfaceLoft);
        Assert.True(scatter.GetComponent<MegaShapeLoft>().rebuild);
        Frames(21, 0.1f);
        Assert.False(scatter.enabled || scatter.GetComponent<MegaShapeLoft>().enabled);
        Assert.True(instantiate == null);
    }

    [Fact]
    public void CenterOnChildIsRememberedForTheNextVisit()
    {
        System.IO.TextWriter console = System.Console.Out;
        System.IO.StringWriter log = new System.IO.StringWriter();
        System.Console.SetOut(log);
        UICenterOnChild center = null;
        // Four visits, each destroying the last list and waiting a frame. Visits 0 and 1 start on
        // Track0 and visit 1 centers on Track3. Visit 2 starts on Track3 again, and visit 3, with
        // only three children, falls back to Track0.
        for (int visit = 0; visit < 4; visit++)
        {
            if (center != null) Object.Destroy(center.gameObject);
            Host.Frame(0.02f);
            GameObject list = Obj("List");
            for (int i = 0; i < (visit < 3 ? 4 : 3); i++) Obj("Track" + i, list).transform.localPosition = new Vector3(300 * i, 0, 0);
            center = list.AddComponent<UICenterOnChild>();
            list.AddComponent<PlayOnlineCenterOnChild>();
            Host.Frame(0.02f);
            Assert.Equal(visit == 2 ? "Track3" : "Track0", center.centeredObject.name);
            if (visit == 1) center.CenterOn(list.transform.GetChild(3));
            Host.Frame(0.02f);
        }
        System.Console.SetOut(console);
        Assert.Equal("", log.ToString());
    }

    [Fact]
    public void UIDebugShowsAMessageForItsDuration()
    {
        Obj("Debug").AddComponent<UIDebug>();
        UIDebug.Log("hello", 1f);
        // _debug is a private static dictionary read by reflection. After 0.8 s the 1 s message is
        // still there; after 1.2 s it is gone.
        FieldInfo shown = typeof(UIDebug).GetField("_debug", BindingFlags.NonPublic | BindingFlags.Static);
        Frames(4, 0.2f);
        Assert.Single((Dictionary<string, float>)shown.GetValue(null));
        Frames(2, 0.2f);
        Assert.Empty((Dictionary<string, float>)shown.GetValue(null));
    }

    [Fact]
    public void TestAccSwapsItsSpriteOnReturn()
    {
        UISprite sprite = Obj("Acc").AddComponent<UISprite>();
        sprite.gameObject.AddComponent<TestAcc>();
        // Each Return press, queued before a frame, switches the sprite: first to brake, then to
        // hardBrake.
        Input.keysPressed.Add(KeyCode.Return);
        Host.Frame(0.02f);
        Assert.Equal("brake", sprite.spriteName);
        Input.keysPressed.Add(KeyCode.Return);
        Host.Frame(0.02f);
        Assert.Equal("hardBrake", sprite.spriteName);
    }
}
