/*
 * Drives the menu scripts the way a player would. Each test boots the kept game object, adds the
 * scene's components by hand and taps them through SendMessage. It then checks the scene loaded,
 * the sprites and labels shown, and what a fresh read of the saved profile or settings returns.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void ScenesOpenThroughLoadingBackButtonsAndLevelButtons()
    {
        // LoadSceneByName goes through the Loading scene, where LoadingLoadNext opens the named
        // scene. An object with PersistantObject survives both loads, while the tapped button does
        // not.
        Boot();
        GameObject kept = Obj("Kept");
        kept.AddComponent<PersistantObject>();
        LoadSceneByName byName = Obj("Play").AddComponent<LoadSceneByName>();
        byName._sceneName = "Season";
        Tap(byName);
        Assert.Equal("Loading", Loaded());
        // Unity's == reports a destroyed object as null, which is how these tests check that a
        // load removed an object.
        Assert.True(byName == null);
        Obj("Next").AddComponent<LoadingLoadNext>();
        Assert.Equal("Season", Loaded());
        Assert.True(kept != null);

        // With levelName unset, the tap changes nothing and Season stays loaded; once it is set to
        // MainMenu, the tap loads that scene.
        LoadLevelOnClick level = Obj("Level").AddComponent<LoadLevelOnClick>();
        Tap(level);
        Host.Frame(0.02f);
        Assert.Equal("Season", Application.loadedLevelName);
        level.levelName = "MainMenu";
        Tap(level);
        Assert.Equal("MainMenu", Loaded());

        GameObject back = Obj("Back");
        UISprite sprite = Obj("Sprite", back).AddComponent<UISprite>();
        back.AddComponent<AllBackButton>();
        Host.Frame(0.02f);
        // In MainMenu the back button shows button_option and opens NationChoose; from
        // NationChoose a back button returns to MainMenu.
        Assert.Equal("button_option", sprite.spriteName);
        Tap(back.transform);
        Assert.Equal("NationChoose", Loaded());
        Tap(Obj("Back").AddComponent<AllBackButton>());
        Assert.Equal("MainMenu", Loaded());
    }

    [Fact]
    public void NationAndOutfitWrapAndAreSavedInTheProfile()
    {
        Boot();
        // The buttons and the manager start inactive so their private _nmanager can be set before
        // Awake.
        NationChangeButton back = Obj("Back", null, false).AddComponent<NationChangeButton>();
        NationChangeButton forward = Obj("Forward", null, false).AddComponent<NationChangeButton>();
        NationChangeOutfit outfitBack = Obj("OutfitBack", null, false).AddComponent<NationChangeOutfit>();
        NationChangeOutfit outfitForward = Obj("OutfitForward", null, false).AddComponent<NationChangeOutfit>();
        GameObject screen = Obj("Nation", null, false);
        NationManager manager = screen.AddComponent<NationManager>();
        manager._flag = Obj("Flag").AddComponent<UISprite>();
        manager._outfitNumber = Label("Outfit");
        back._back = outfitBack._back = true;
        foreach (var b in new MonoBehaviour[] { back, forward, outfitBack, outfitForward })
        {
            Set(b, "_nmanager", manager);
            b.gameObject.SetActive(true);
        }
        screen.SetActive(true);
        Host.Frame(0.02f);
        Assert.Equal("flag_usa", manager._flag.spriteName);
        // The first frame shows the US flag and writes the save key First.
        Assert.True(ES2.Exists("First"));

        Tap(forward);
        Assert.Equal("flag_germany", manager._flag.spriteName);
        Tap(back);
        Assert.Equal(PlayerProfil.eNation.US, RunTimeData.Instance.Profil.Nation);
        Tap(forward);
        // Going back from the first outfit wraps to 6; two taps forward then pass 1 and show 2.
        Tap(outfitBack);
        Assert.Equal("6", manager._outfitNumber.text);
        Tap(outfitForward);
        Tap(outfitForward);
        Assert.Equal("2", manager._outfitNumber.text);

        // Pausing the app saves the profile, and a new PlayerProfil reads it back. The label
        // showed 2 while the saved Outfit is 1, one below it.
        RunTimeData.Instance.SendMessage("OnApplicationPause", true);
        PlayerProfil read = new PlayerProfil();
        Assert.Equal(PlayerProfil.eNation.ALLEMAGNE, read.Nation);
        Assert.Equal(1, read.Outfit);

        UISprite flag = Obj("Setter").AddComponent<UISprite>();
        flag.gameObject.AddComponent<NationSetter>();
        GameObject skier = Obj("Skier");
        SkinnedMeshRenderer mesh = skier.AddComponent<SkinnedMeshRenderer>();
        skier.AddComponent<SkierMaterialUpdate>();
        Renderer ghost = Obj("Ghost").AddComponent<Renderer>();
        ghost.gameObject.AddComponent<ChangeMaterial>();
        // One frame lets the setters apply the profile: the flag sprite, the nation's material,
        // and mask texture cm02 for saved outfit 1.
        Host.Frame(0.02f);
        Assert.Equal("flag_germany", flag.spriteName);
        Assert.Equal("germany_mat", mesh.material.name);
        Assert.Equal("Custom/Color Map2Gradient", mesh.material.shader.name);
        Assert.Equal("skieur_male_cm02", mesh.material.GetTexture("_MaskTex").name);
        Assert.Equal("Ghost", ghost.material.name);

        RunTimeData.Instance.Profil.Nation = PlayerProfil.eNation.SUEDE;
        RunTimeData.Instance.Profil.Outfit = 4;
        // A direct change to the profile is picked up on the next frame: SUEDE with outfit 4 gives
        // sweden_mat and cm05.
        Host.Frame(0.02f);
        Assert.Equal("sweden_mat", mesh.material.name);
        Assert.Equal("skieur_male_cm05", mesh.material.GetTexture("_MaskTex").name);
    }

    [Fact]
    public void ControlsAndViewAreChosenSavedAndReadBack()
    {
        Boot();
        NationGameplayChange[] buttons = new[] { RunTimeData.eControl.GYRO, RunTimeData.eControl.SLIDER, RunTimeData.eControl.ARROWS }
            .Select(c =>
            {
                GameObject go = Obj(c.ToString());
                UIButton b = go.AddComponent<UIButton>();
                b.defaultColor = Color.green;
                b.disabledColor = Color.red;
                NationGameplayChange change = go.AddComponent<NationGameplayChange>();
                change._control = c;
                return change;
            }).ToArray();
        // Slider is the default control, so its button starts green; tapping ARROWS turns that
        // button green and the other two red.
        Host.Frame(0.02f);
        Assert.Equal(Color.green, buttons[1].GetComponent<UIButton>().defaultColor);
        Tap(buttons[2]);
        Host.Frame(0.02f);
        Assert.Equal(new[] { Color.red, Color.red, Color.green }, buttons.Select(b => b.GetComponent<UIButton>().defaultColor));

        Application.LoadLevel("Track0");
        Loaded();
        Track track = TrackScene();
        ChangeViewButton first = Obj("FPS").AddComponent<ChangeViewButton>();
        first.gameObject.AddComponent<UIButton>();
        ChangeViewButton third = Obj("TPS").AddComponent<ChangeViewButton>();
        third.gameObject.AddComponent<UIButton>();
        third._tps = true;
        // Third person is the default: the camera starts 3.53 units back and the TPS button is
        // disabled. Tapping FPS moves the camera to 0 with a near clip plane of 0.18, and after a
        // frame the two buttons swap states.
        Host.Frame(0.02f);
        Assert.Equal(-3.53f, track.Controller._camera.localPosition.z, 3);
        Assert.False(third.GetComponent<UIButton>().isEnabled);
        Tap(first);
        Assert.Equal(0f, track.Controller._camera.localPosition.z, 3);
        Assert.Equal(0.18f, track.Controller._camera.GetComponent<Camera>().nearClipPlane);
        Host.Frame(0.02f);
        Assert.True(third.GetComponent<UIButton>().isEnabled);
        Assert.False(first.GetComponent<UIButton>().isEnabled);

        // Clearing Host and booting again, without the constructor's static reset, reads the
        // choices back from the save: ARROWS and first person.
        Host.Clear();
        Boot();
        Assert.Equal(RunTimeData.eControl.ARROWS, RunTimeData.Instance.Control);
        Assert.False(RunTimeData.Instance.ThirdPerson);
    }

    [Fact]
    public void SoundAndMusicToggleAndTheThemeFollowsTheScene()
    {
        GameObject game = Boot();
        game.AddComponent<MusicControl>();
        SoundsSettings settings = Obj("Settings").AddComponent<SoundsSettings>();
        // The settings' private sprite fields and sprite names are set the way the scene would set
        // them; MusicControl sits on the kept object.
        Set(settings, "_music", Obj("Music").AddComponent<UISprite>());
        UISprite sounds = Obj("Sounds").AddComponent<UISprite>();
        Set(settings, "_sounds", sounds);
        Set(settings, "_musicOnSpriteName", "music_on");
        Set(settings, "_musicOffSpriteName", "music_off");
        Set(settings, "_soundsOffSpriteName", "sounds_off");
        Application.LoadLevel("MainMenu");
        Host.Frame(0.02f);
        Assert.Equal("theme", AudioController.music);

        // Each EnableMusic or EnableSounds call toggles its setting. Music off stops the theme,
        // sounds off shows sounds_off, and music on plays the theme again. A new GameSettings then
        // reads both states back from the save.
        settings.EnableMusic();
        Assert.Null(AudioController.music);
        settings.EnableSounds();
        Assert.Equal("sounds_off", sounds.spriteName);
        settings.EnableMusic();
        Assert.Equal("theme", AudioController.music);
        GameSettings read = new GameSettings();
        Assert.True(read.IsMusicOn());
        Assert.False(read.IsSoundsOn());

        Application.LoadLevel("Track0");
        Loaded();
        // A track scene plays no music, and with sounds off nothing is playing after the start.
        Assert.Null(AudioController.music);
        TrackScene();
        StartRace();
        Assert.Empty(AudioController.playing);
    }
}
