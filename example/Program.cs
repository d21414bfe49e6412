// The start: does the engine's part on the stand-in. It builds in code what a level's scene file
// would hold, joining the scripts as the scene would (fields set before an object is activated),
// then plays the level and prints what a player would see.
using System;
using SpriterDotNet;
using SpriterDotNetUnity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.SceneUtils;
using Object = UnityEngine.Object;

SceneManager.scenesInBuild = new[] { "Assets/Scenes/Level0.unity", "Assets/Scenes/Level1.unity" };

GameObject mainCamera = Make("Main Camera", "MainCamera", 0, 0, -10);
mainCamera.AddComponent<Camera>();
GameObject sideCamera = Make("Side Camera", "MainCamera", 0, 0, -10);
sideCamera.AddComponent<Camera>();
sideCamera.SetActive(false);

GameObject player = Make("Player", "Player");
player.SetActive(false);
handleDeath death = player.AddComponent<handleDeath>();
death.player = player;
death.camera = mainCamera;
death.livesText = Make("Lives").AddComponent<Text>();
death.pointsText = Make("Points").AddComponent<Text>();
death.defaultBlock = new Sprite();
death.lives = 3;
CharacterController2D controller = player.AddComponent<CharacterController2D>();
controller.speed = 5;
controller.jumpHeight = 1;
controller.character = player;
player.SetActive(true);

GameObject enemy = Make("Goomba", "enemy", 6);
enemy.AddComponent<enemyMovement>();
enemy.AddComponent<Rigidbody2D>();
enemy.AddComponent<SpriteRenderer>();
enemy.AddComponent<BoxCollider2D>();
GameObject enemyHead = Make("Head", "enemyHead", 6, 0.5f);
enemyHead.transform.parent = enemy.transform;

GameObject coin = Make("Coin", "coin", 2, 1);

// A prefab stays inactive, out of play; the grow item has a body, as it falls.
GameObject growItem = Make("Mushroom", "growItem");
growItem.AddComponent<Rigidbody2D>();
growItem.SetActive(false);
GameObject questionBlock = Make("Question Block", "questionBlock", 3, 2);
questionBlock.AddComponent<SpriteRenderer>();
questionBlock.AddComponent<blockProperties>().item = growItem;

GameObject menu = Make("Menu");
menu.SetActive(false);
menu.AddComponent<SceneAndURLLoader>();
Make("Pause Menu").AddComponent<PauseMenu>().transform.parent = menu.transform;
GameObject menuLoader = Make("Menu Loader");
menuLoader.SetActive(false);
menuLoader.AddComponent<MenuSceneLoader>().menuUI = menu;
menuLoader.SetActive(true);

GameObject switcher = Make("Camera Switch");
switcher.SetActive(false);
CameraSwitch cameraSwitch = switcher.AddComponent<CameraSwitch>();
cameraSwitch.objects = new[] { mainCamera, sideCamera };
cameraSwitch.text = Make("Camera Text").AddComponent<Text>();
switcher.SetActive(true);

Make("Reset Button").AddComponent<LevelReset>();

GameObject floor = Make("Floor", "Untagged", 0, -3);
floor.transform.localScale = new Vector3(40, 1, 1);
floor.AddComponent<BoxCollider>();
GameObject target = Make("Target", "Untagged", 0, 5);
target.AddComponent<PlaceTargetWithMouse>();

new SpriterData { Spriter = new Spriter { Entities = new[] { new SpriterEntity { Name = "hero" } } } }.OnEnable();

Input.keysHeld.Add(KeyCode.LeftArrow);
Play(5);
Input.keysHeld.Clear();
Show();
Hit(coin);
Hit(enemyHead);
// The squashed enemy goes after 2 s; then the spawned item is the one body left.
Play(150);
Hit(questionBlock);
Hit(Object.FindObjectOfType<Rigidbody2D>().gameObject);
Show();
cameraSwitch.NextCamera();
Console.WriteLine("camera: " + cameraSwitch.text.text);
Input.mousePosition = new Vector3(4, -3, 0);
Input.mouseButtonsDown.Add(0);
Play(1);
Console.WriteLine("target at " + Format(target.transform.position));
Object.FindObjectOfType<SceneAndURLLoader>().SceneLoad("Level1");
Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);

static GameObject Make(string name, string tag = "Untagged", float x = 0, float y = 0, float z = 0)
{
    GameObject go = new GameObject(name) { tag = tag };
    go.transform.position = new Vector3(x, y, z);
    return go;
}

static void Play(int frames)
{
    for (int i = 0; i < frames; i++)
    {
        Engine.Frame(1f / 60);
    }
}

// What 2D physics would report to the player.
void Hit(GameObject other) => player.SendMessage("OnCollisionEnter2D", new Collision2D(other));

void Show() => Console.WriteLine($"{death.livesText.text}  {death.pointsText.text}  player at {Format(player.transform.position)}, size {Format(player.transform.localScale)}");

static string Format(Vector3 v) => $"({v.x:0.##}, {v.y:0.##}, {v.z:0.##})";
