using SpriterDotNet;
using SpriterDotNetUnity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.SceneUtils;
using Xunit;
using Object = UnityEngine.Object;

public class SceneTests : Level
{
    // What a scene would hand the target to.
    class Receiver : MonoBehaviour
    {
        /// <summary>
        /// Set through SetTarget, which a message sent by name reaches even though the method is
        /// private.
        /// </summary>
        public Transform target;

        void SetTarget(Transform value)
        {
            target = value;
        }
    }

    // The menu copy that a woken menu loader made of its prefab, the menu UI with a pause menu.
    static SceneAndURLLoader Menu()
    {
        // Made inactive before its components are added so it stays a prefab that FindObjectOfType
        // does not find.
        GameObject prefab = Make("Menu");
        prefab.SetActive(false);
        prefab.AddComponent<SceneAndURLLoader>();
        Make("PauseMenu").AddComponent<PauseMenu>().transform.parent = prefab.transform;
        GameObject loader = Make("MenuLoader");
        loader.SetActive(false);
        loader.AddComponent<MenuSceneLoader>().menuUI = prefab;
        // Activating the loader runs its Awake and OnEnable, so the lookup below can only find the
        // copy it made.
        loader.SetActive(true);
        return Object.FindObjectOfType<SceneAndURLLoader>();
    }

    [Fact]
    public void Camera_switch_activates_and_shows_the_next_object_and_wraps()
    {
        GameObject first = Make("First"), second = Make("Second");
        first.AddComponent<Camera>();
        second.AddComponent<Camera>();
        GameObject switcher = Make("Switch");
        // Fields are set while the switcher is inactive so that its Awake and OnEnable see them
        // once it is activated.
        switcher.SetActive(false);
        CameraSwitch cameraSwitch = switcher.AddComponent<CameraSwitch>();
        cameraSwitch.objects = new[] { first, second };
        cameraSwitch.text = Make("Text").AddComponent<Text>();
        switcher.SetActive(true);
        Assert.Equal("First", cameraSwitch.text.text);
        cameraSwitch.NextCamera();
        Assert.Equal("Second", cameraSwitch.text.text);
        // Finding second, with first also holding a Camera, shows that first was deactivated.
        Assert.Same(second, Object.FindObjectOfType<Camera>().gameObject);
        cameraSwitch.NextCamera();
        Assert.Equal("First", cameraSwitch.text.text);
        Assert.Same(first, Object.FindObjectOfType<Camera>().gameObject);
    }

    [Fact]
    public void Level_reset_reloads_the_loaded_scene()
    {
        SceneManager.LoadScene(1);
        // The click is a direct call of OnPointerClick; the reload destroys every object, the
        // reset button included.
        Make("Reset").AddComponent<LevelReset>().OnPointerClick(new PointerEventData());
        Assert.Null(Object.FindObjectOfType<LevelReset>());
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void Menu_loader_creates_one_copy_of_the_menu()
    {
        SceneAndURLLoader menu = Menu();
        Assert.NotNull(menu.GetComponentInChildren<PauseMenu>());
        // Destroy with no delay removes the object and its children at once, so a null lookup
        // shows only one copy existed.
        Object.Destroy(menu.gameObject);
        Assert.Null(Object.FindObjectOfType<SceneAndURLLoader>());
    }

    [Fact]
    public void Scene_load_from_the_menu_loads_the_named_scene()
    {
        Menu().SceneLoad("Level1");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void Scene_load_of_a_scene_not_in_the_build_logs_and_stays_with_the_menu_off()
    {
        SceneAndURLLoader menu = Menu();
        // Level9 is not in scenesInBuild, so the load logs an error and level 0 stays active; the
        // menu UI is expected off while the loader stays.
        menu.SceneLoad("Level9");
        Assert.Contains("Level9", m_Log.ToString());
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Null(Object.FindObjectOfType<PauseMenu>());
        Assert.NotNull(Object.FindObjectOfType<SceneAndURLLoader>());
    }

    [Fact]
    public void Load_url_opens_the_page()
    {
        SceneAndURLLoader loader = Make("Menu").AddComponent<SceneAndURLLoader>();
        loader.LoadURL("https://example.com/help");
        Assert.Contains("https://example.com/help", m_Log.ToString());
    }

    [Fact]
    public void Click_over_a_collider_places_the_target_and_sends_it_and_no_other_does()
    {
        GameObject camera = Make("MainCamera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        GameObject floor = Make("Floor", 0, -3);
        floor.transform.localScale = new Vector3(40, 1, 1);
        floor.AddComponent<BoxCollider>();
        PlaceTargetWithMouse place = Make("Target", 0, 5).AddComponent<PlaceTargetWithMouse>();
        place.setTargetOn = Make("Receiver");
        Receiver receiver = place.setTargetOn.AddComponent<Receiver>();
        // This frame moves the mouse over the floor with no click, so the target stays put.
        Input.mousePosition = new Vector3(4, -3, 0);
        Engine.Frame(0.1f);
        // From the camera at (0, 0, -10), screen (4, 10) casts along +z at y = 10, which misses
        // the floor box spanning y -3.5 to -2.5, so the click leaves the target at (0, 5, 0).
        Input.mousePosition = new Vector3(4, 10, 0);
        Input.mouseButtonsDown.Add(0);
        Engine.Frame(0.1f);
        Assert.Equal(new Vector3(0, 5, 0), place.transform.position);
        // Screen (4, -3) casts from (4, -3, -10) along +z and enters the floor box at z = -0.5;
        // the target is expected at z = -2.
        Input.mousePosition = new Vector3(4, -3, 0);
        Input.mouseButtonsDown.Add(0);
        Engine.Frame(0.1f);
        Assert.Equal(new Vector3(4, -3, -2), place.transform.position);
        // The receiver got the target's transform through the SetTarget message.
        Assert.Same(place.transform, receiver.target);
    }

    [Fact]
    public void Spriter_data_initialises_a_loaded_spriter_and_skips_none()
    {
        SpriterEntity entity = new SpriterEntity { Name = "hero" };
        Spriter spriter = new Spriter { Entities = new[] { entity } };
        new SpriterData { Spriter = spriter }.OnEnable();
        Assert.Same(spriter, entity.Spriter);
        // A SpriterData with no Spriter is expected to enable without throwing.
        new SpriterData().OnEnable();
    }
}
