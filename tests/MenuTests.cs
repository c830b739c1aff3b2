/*
 * Tests the menu scenes. Scene builders are registered by name with Scenes and loaded through
 * SceneManager. Their controls are driven by taps, direct button calls or PlayerPrefs, and the
 * tests check the current scene name, texts and saved values. Because a builder runs when its
 * scene loads, objects are looked up with Found after loading.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Scene
{
    /// <summary>
    /// Appends to Engine.scenes, so build indexes follow call order and the first pair listed is
    /// scene 0.
    /// </summary>
    static void Scenes(params (string name, Action build)[] list) => Engine.scenes.AddRange(list);
    static T Found<T>(string name) => GameObject.Find(name).GetComponent<T>();

    /// <summary>
    /// A single click at height 300: pressed for one step, then released, then a second of play.
    /// </summary>
    static void Tap(float x)
    {
        Engine.Pointer(x, 300f);
        Engine.Mouse(0, true);
        Engine.Step();
        Engine.Mouse(0, false);
        Engine.Play(1);
    }

    /// <summary>
    /// Builds three maps 20 units apart, priced 0, 1000 and 2000; only map 0 starts purchased.
    /// </summary>
    static void MapShop()
    {
        Chase.Part<EventSystem>("Event system");
        var shop = Chase.Part<map_shop_cam>("Shop camera", null, new Vector3(0f, 5f, -10f));
        (shop.button_text, shop.total_money, shop.cam_fwd, shop.cam_up) = (Chase.Part<Text>("Button"), Chase.Part<Text>("Money"), 10, 5);
        shop.warning_ui = Chase.Node("Warning", null, default, false);
        var maps = Chase.Node("Maps").transform;
        shop.maps = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            var map = Chase.Part<map_class>("map_" + i, maps, new Vector3(i * 20f, 0f, 0f));
            (map.price, map.is_purchased) = (i * 1000f, i == 0);
            shop.maps[i] = map.transform;
        }
    }

    [Fact]
    public void MapShopBrowsesBuysWarnsSelectsAndGoesBack()
    {
        Engine.ScreenWidth(900);
        PlayerPrefs.SetFloat("all_player_money", 1500f);
        Scenes(("map_shop", MapShop), ("tutorial", null), ("loading", null), ("car_shop_mobile", null));
        SceneManager.LoadScene(0);
        var shop = Found<map_shop_cam>("Shop camera");
        Engine.Step();
        Assert.Equal(("Select", "00001500 $"), (shop.button_text.text, shop.total_money.text));
        // A tap at x 850 on the 900-wide screen moves to map 1, which is unpaid and so shows
        // "Buy".
        Tap(850f);
        Assert.Equal((1, "Buy"), (shop.i, shop.button_text.text));
        // Buying map 1 for 1000 leaves 500 saved.
        shop.shop_buttons();
        Engine.Step();
        Assert.Equal(("Select", 500f), (shop.button_text.text, PlayerPrefs.GetFloat("all_player_money")));
        Tap(850f);
        // Map 2 costs 2000, more than the 500 left, so the warning shows and nothing is bought or
        // spent.
        shop.shop_buttons();
        Assert.True(shop.warning_ui.activeSelf);
        Assert.Equal((0, 500f), (PlayerPrefs.GetInt("2_map_purchased"), PlayerPrefs.GetFloat("all_player_money")));
        // A tap over UI must leave the selection where it is.
        Engine.pointerOverUI = true;
        Tap(50f);
        Assert.Equal(2, shop.i);
        Engine.pointerOverUI = false;
        Tap(50f);
        // Selecting an owned map opens "tutorial" the first two times and "loading" the third,
        // saving "map_1" each time.
        foreach (string next in new[] { "tutorial", "tutorial", "loading" })
        {
            Found<map_shop_cam>("Shop camera").i = 1;
            Found<map_shop_cam>("Shop camera").shop_buttons();
            Assert.Equal((next, "map_1"), (Engine.scene, PlayerPrefs.GetString("selected_map")));
            SceneManager.LoadScene("map_shop");
        }
        Found<map_shop_cam>("Shop camera").back();
        Assert.Equal("car_shop_mobile", Engine.scene);
    }

    [Fact]
    public void CarRecordsKeepTheBoughtStateUnderTheirIndex()
    {
        // Car 1 starts bought in PlayerPrefs and car 0 is marked bought in code. After one step
        // the values 1, 1 and 0 must be saved under the car names, and car 1 must read as
        // purchased.
        PlayerPrefs.SetInt("1_purchased", 1);
        GameObject.DontDestroyOnLoad(Chase.Node("Kept menu music"));
        car_class[] all = new car_class[3];
        for (int i = 0; i < 3; i++) all[i] = Chase.Part<car_class>("Car " + i);
        all[0].is_purchased = true;
        Engine.Step();
        Assert.Equal(new[] { 1, 1, 0 }, Array.ConvertAll(all, car => PlayerPrefs.GetInt(car.name)));
        Assert.True(all[1].is_purchased && !all[2].is_purchased);
    }

    [Fact]
    public void LoadingScreenShowsProgressThenOpensTheSelectedMap()
    {
        PlayerPrefs.SetString("selected_map", "map_2");
        Scenes(("loading", () =>
        {
            var loader = Chase.Part<SCENE_LOADER>("Loader");
            (loader.sl, loader.number_txt, loader.loading_text) = (Chase.Part<Image>("Bar"), Chase.Part<Text>("Percent"), Chase.Part<Text>("Loading"));
        }), ("map_2", null));
        SceneManager.LoadScene("loading");
        var loader = Found<SCENE_LOADER>("Loader");
        Engine.Step();
        Engine.Step();
        // After two frames the bar is a third full and the text reads "33.3…%". 0.1 s later map_2
        // is loaded.
        Assert.Equal(1f / 3f, loader.sl.fillAmount, 4);
        Assert.StartsWith("33.3", loader.number_txt.text);
        Assert.EndsWith("%", loader.number_txt.text);
        Engine.Play(0.1f);
        Assert.Equal("map_2", Engine.scene);
    }

    [Fact]
    public void MenuAndPauseButtons()
    {
        PlayerPrefs.SetInt("audio", 1);
        Scenes(("main_menu", () =>
        {
            var buttons = Chase.Part<multi_purpose_btn>("Buttons");
            buttons.gameObject.AddComponent<AudioSource>();
            (buttons.in_gamee_canvas, buttons.pause_canvas, buttons.start_canvas) = (Chase.Node("In game"), Chase.Node("Pause", null, default, false), Chase.Node("Start"));
        }), ("loading", null), ("map_1", null));
        SceneManager.LoadScene(0);
        var b = Found<multi_purpose_btn>("Buttons");
        Engine.Play(10.1f);
        Assert.False(b.start_canvas.activeSelf);
        // pause mutes audio and stops time. resume with audio 0 keeps the sound muted and sets
        // time to 1.5.
        b.pause();
        Assert.Equal((0f, 0f, false, true), (AudioListener.volume, Time.timeScale, b.in_gamee_canvas.activeSelf, b.pause_canvas.activeSelf));
        PlayerPrefs.SetInt("audio", 0);
        b.resume();
        Assert.Equal((0f, 1.5f, true, false), (AudioListener.volume, Time.timeScale, b.in_gamee_canvas.activeSelf, b.pause_canvas.activeSelf));
        PlayerPrefs.SetInt("audio", 1);
        b.link("https://example.org");
        b.exit();
        // exit quits and link opens the given address, both with the button sound playing. retry
        // then loads the loading scene with volume back at 1.
        Assert.True(Engine.quit && Engine.openedUrl == "https://example.org" && b.GetComponent<AudioSource>().isPlaying);
        b.retry();
        Assert.Equal(("loading", 1f), (Engine.scene, AudioListener.volume));
        SceneManager.LoadScene(0);
        Engine.Step();
        Found<multi_purpose_btn>("Buttons").scene_loader("map_1");
        Assert.Equal("map_1", Engine.scene);
        SceneManager.LoadScene(0);
        Engine.Step();
        Found<multi_purpose_btn>("Buttons").pause();
        // Calling home after pause returns to main_menu with time back at 1.
        Found<multi_purpose_btn>("Buttons").home();
        Assert.Equal(("main_menu", 1f), (Engine.scene, Time.timeScale));
    }

    [Fact]
    public void CreditsScrollAndGoBackToTheMainMenu()
    {
        Scenes(("main_menu", null), ("credits", null));
        SceneManager.LoadScene("credits");
        var credits = Chase.Part<credits_control>("Credits");
        credits.gameObject.AddComponent<AudioSource>();
        (credits.scrollbar, credits.scroll_speed) = (Chase.Part<Scrollbar>("Scrollbar"), 0.01f);
        credits.scrollbar.value = 1f;
        // With scroll_speed 0.01 the bar drops 0.1 in 0.2 s and rests at 0 within 3 more seconds.
        Engine.Play(0.2f);
        Assert.Equal(0.9f, credits.scrollbar.value, 4);
        Engine.Play(3);
        Assert.Equal(0f, credits.scrollbar.value);
        credits.back();
        Assert.Equal("main_menu", Engine.scene);
    }

    [Fact]
    public void IntroFliesInFromARandomPointAndRestartsEvery10s()
    {
        Scenes(("INTRO_ANIM", () => Chase.Part<intro_anim>("Intro", null, new Vector3(0f, 10f, 0f))));
        SceneManager.LoadScene(0);
        var intro = Found<intro_anim>("Intro");
        Engine.Step();
        // aw_pos is 5 units behind the start along z. st_pos must have x of at least 50 and y
        // under 100.
        Assert.Equal(new Vector3(0f, 10f, -5f), intro.aw_pos);
        Assert.True(intro.st_pos.x >= 50f && intro.st_pos.y < 100f);
        Engine.Play(4);
        Assert.True(Vector3.Distance(intro.transform.position, intro.aw_pos) < 1f);
        // At 10.1 s the old component is destroyed, yet an object named "Intro" still exists.
        Engine.Play(6.1f);
        Assert.True(intro == null && GameObject.Find("Intro") != null);
    }

    [Fact]
    public void MenuMusicPlaysOnAcrossMenusAndStopsPastIndex7()
    {
        for (int i = 0; i < 9; i++)
            Scenes(("scene " + i, () => Chase.Node("Music").AddComponent<AudioSource>().gameObject.AddComponent<menu_music>()));
        SceneManager.LoadScene(0);
        var music = Found<AudioSource>("Music");
        // Renaming lets the kept instance be told apart from the copy each later scene creates.
        music.name = "Kept music";
        // At index 7 the kept music plays on and the new copy stays silent. At 8 the kept one is
        // destroyed, and back at 0 a new one plays.
        SceneManager.LoadScene(7);
        Assert.True(music != null && music.isPlaying);
        Assert.False(Found<AudioSource>("Music").isPlaying);
        SceneManager.LoadScene(8);
        Engine.Step();
        Assert.True(music == null);
        SceneManager.LoadScene(0);
        Assert.True(Found<AudioSource>("Music").isPlaying);
    }

    [Fact]
    public void AdsInitialiseShowInterstitialsAndPayForARewardedView()
    {
        PlayerPrefs.SetFloat("all_player_money", 100f);
        var ads = Chase.Part<ads_manager>("Ads");
        // A rewarded call before the first frame must show nothing.
        ads.ShowRewardedAd();
        Assert.Empty(Engine.adsShown);
        Engine.Step();
        // After one step both ads show in call order, and the rewarded view pays 250, raising the
        // money from 100 to 350.
        ads.inter_ads();
        ads.ShowRewardedAd();
        Assert.Equal(new[] { "interse", "rewardedVideo" }, Engine.adsShown);
        Assert.Equal(350f, PlayerPrefs.GetFloat("all_player_money"));
    }

    [Fact]
    public void PropsSpinOnTheirAxesAndMarkTheirSpot()
    {
        var spin = Chase.Part<obj_rot>("Spinner");
        (spin.up_rotation, spin.speed) = (true, 90);
        var still = Chase.Part<obj_rot>("Still");
        (still.left_rotation, still.right_rotation, still.speed) = (true, true, 90);
        var mark = Chase.Part<gismo>("Marker", null, new Vector3(1f, 2f, 3f));
        mark.gismo_color = new Color(0f, 1f, 0f);
        Engine.Play(1);
        Assert.Equal(1f, spin.transform.forward.x, 3);
        Assert.Equal(1f, still.transform.forward.z, 3);
        Engine.DrawGizmos();
        // The gizmo must be drawn at the object's position, with size 2 and gismo_color.
        Assert.Equal((new Vector3(1f, 2f, 3f), 2f, mark.gismo_color), Engine.gizmo);
    }
}
