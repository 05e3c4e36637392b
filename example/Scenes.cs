// The host's part of the game: the scenes, prefabs, layers and blank art placeholders that the
// editor's scene and prefab files would hold. No game rules live here.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
	/// <summary>The pointer-enter action that a scene gives a UI object (the skill tooltips).</summary>
	public class HoverAction : MonoBehaviour, IPointerEnterHandler
	{
		public Action action;

		public void OnPointerEnter(PointerEventData eventData) { action(); }
	}

	public static class Scenes
	{
		public const int RoomLayer = 8, WallLayer = 9, EnemyLayer = 10;

		static Transform room, hero, corpse, healPool, stairs, chest, artifactChest, lockTrap, message;
		static Transform[] enemies;

		public static void Register()
		{
			Host.DefineLayer(RoomLayer, "room");
			Host.DefineLayer(WallLayer, "wall");
			Host.DefineLayer(EnemyLayer, "enemy");

			foreach (string path in new[] { "icons/Artifacts/DefaultArtifact", "Icons/Skills/Active/Barricade",
				"Icons/Skills/Passive/Hero/DarkRitual", "Icons/Skills/Passive/Hero/LuckyLoot",
				"Icons/Skills/Passive/Hero/PassiveBlock", "icons_ref" })
				Host.AddResource(path, Placeholder(path));
			Host.AddResource("Sounds/swing", new AudioClip { name = "Sounds/swing" });

			RegisterPrefabs();
			Host.AddScene("MainMenu", () =>
			{
				MakeCamera();
				Make("MainMenu").AddComponent<MainMenuGUI>();
			});
			Host.AddScene("CombatFloor", BuildCombatFloor);
			Host.AddScene("CombatFloorMobile", BuildCombatFloor);
			Host.AddScene("TransitionLevelMobile", BuildTransitionLevel);
		}

		static Sprite Placeholder(string spriteName) { return new Sprite { name = spriteName }; }

		static GameObject Make(string objectName, Transform parent = null, float x = 0, float y = 0)
		{
			GameObject go = new GameObject(objectName);
			go.transform.SetParent(parent);
			go.transform.localPosition = new Vector3(x, y);
			return go;
		}

		static BoxCollider2D Box(GameObject go, float size, bool trigger)
		{
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.size = new Vector2(size, size);
			box.isTrigger = trigger;
			return box;
		}

		static Text MakeText(string objectName, Transform parent, string text = "")
		{
			Text t = Make(objectName, parent).AddComponent<Text>();
			t.text = text;
			return t;
		}

		static Button MakeButton(string objectName, Transform parent, Action onClick)
		{
			Button b = Make(objectName, parent).AddComponent<Button>();
			if (onClick != null)
				b.onClick.AddListener(onClick);
			return b;
		}

		static Image MakeImage(string objectName, Transform parent)
		{
			return Make(objectName, parent).AddComponent<Image>();
		}

		static void Hover(GameObject go, Action action) { go.AddComponent<HoverAction>().action = action; }

		static void MakeCamera()
		{
			GameObject cam = Make("Main Camera");
			cam.tag = "MainCamera";
			cam.transform.position = new Vector3(0, 0, -10);
			cam.AddComponent<Camera>();
		}

		static void RegisterPrefabs()
		{
			room = Host.Prefab("Room", go =>
			{
				go.tag = "room";
				go.layer = RoomLayer;
				Box(go, 1, true);
				go.AddComponent<AudioSource>();
				Room r = go.AddComponent<Room>();
				// Walls 0 and 2 lie along x at the top and bottom edges, 1 and 3 upright at the right and left.
				float[] wx = { 0, 0.5f, 0, -0.5f }, wy = { 0.5f, 0, -0.5f, 0 };
				r.walls = new Transform[4];
				for (int i = 0; i < 4; i++)
				{
					GameObject wall = Make("Wall" + i, go.transform, wx[i], wy[i]);
					wall.tag = "wall";
					wall.layer = WallLayer;
					wall.transform.localRotation = Quaternion.Euler(0, 0, i % 2 == 0 ? 0 : 90);
					wall.AddComponent<SpriteRenderer>();
					wall.AddComponent<BoxCollider2D>().size = new Vector2(1, 0.1f);
					r.walls[i] = wall.transform;
				}
			});

			hero = Host.Prefab("Hero", go =>
			{
				go.tag = "Player";
				Box(go, 0.5f, false);
				Character c = go.AddComponent<Character>();
				c.maxHealth = c.currentHealth = 20;
				c.pureDamage = 5;
				go.AddComponent<CharacterMotor>();
				go.AddComponent<Inventory>();
				go.AddComponent<HeroAdjustment>();
				HeroPopup popup = go.AddComponent<HeroPopup>();
				popup.health = MakeText("Health", go.transform);
				popup.damage = MakeText("Damage", go.transform);
				popup.turn = MakeText("Actions", go.transform);
				go.AddComponent<RotationChange>();
				go.AddComponent<DisarmChest>();
				go.AddComponent<CriticalHit>();
				go.AddComponent<Adrenaline>();
				go.AddComponent<SpeedUp>();
				go.AddComponent<TrapDetection>();
			});

			corpse = Host.Prefab("Corpse", go => go.AddComponent<SpriteRenderer>());
			enemies = new[]
			{
				Enemy("Greedy", 1, typeof(Greed)),
				Enemy("Ghost", 1, typeof(Ethereal), typeof(Retaliation)),
				Enemy("Spitter", 2, typeof(Spit)),
				Enemy("Abomination", 1, typeof(UndeadAbomination), typeof(Regeneration)),
			};

			healPool = Host.Prefab("HealPool", go => { Box(go, 0.5f, true); go.AddComponent<HealPool>(); });
			stairs = Host.Prefab("Stairs", go => { Box(go, 0.5f, true); go.AddComponent<Stairs>(); });
			chest = Host.Prefab("Chest", go =>
			{
				go.tag = "chest";
				Box(go, 0.5f, true);
				Chest c = go.AddComponent<Chest>();
				c.openedChest = Placeholder("opened chest");
				c.commonChest = Placeholder("common chest");
				c.trappedChest = Placeholder("trapped chest");
				go.AddComponent<SpriteRenderer>().sprite = c.commonChest;
			});
			artifactChest = Host.Prefab("ArtifactChest", go =>
			{
				Box(go, 0.5f, true);
				go.AddComponent<ArtifactChest>().openedChest = Placeholder("opened chest");
				go.AddComponent<SpriteRenderer>().sprite = Placeholder("common chest");
			});
			lockTrap = Host.Prefab("LockTrap", go =>
			{
				go.AddComponent<SpriteRenderer>();
				go.AddComponent<LockTrap>().activeSprite = Placeholder("active trap");
			});
			Host.AddResource("Prefabs/projectilePrefab", Host.Prefab("projectilePrefab", go =>
			{
				go.AddComponent<SpriteRenderer>();
				go.AddComponent<SpitProjectile>();
			}));
			message = Host.Prefab("Message", go =>
			{
				go.AddComponent<Text>();
				go.AddComponent<Message>();
			});
		}

		static Transform Enemy(string enemyName, int maxActions, params Type[] skills)
		{
			return Host.Prefab(enemyName, go =>
			{
				go.tag = "enemy";
				go.layer = EnemyLayer;
				Box(go, 0.5f, false);
				go.AddComponent<Character>().corpsePrefab = corpse;
				go.AddComponent<Enemy>().maxActions = maxActions;
				EnemyPopup popup = go.AddComponent<EnemyPopup>();
				popup.health = MakeText("Health", go.transform);
				popup.damage = MakeText("Damage", go.transform);
				popup.turn = MakeText("Turn", go.transform);
				foreach (Type skill in skills)
					go.AddComponent(skill);
			});
		}

		static void BuildCombatFloor()
		{
			MakeCamera();
			GameObject input = Make("Input");
			input.AddComponent<PlayerInput>();
			TouchControl touch = input.AddComponent<TouchControl>();
			input.AddComponent<MouseControl>().canRotateRoom = true;
			Button mode = MakeButton("Mode", null, touch.SwitchMode);
			touch.switcher = MakeText("Label", mode.transform, "A");

			Make("Mover").AddComponent<Mover>();
			Make("Rotator").AddComponent<Rotator>();
			Make("AttackMove").AddComponent<AttackMove>();
			Make("Notificator").AddComponent<Notificator>().messagePrefab = message;

			GameObject action = Make("ActionButton");
			action.AddComponent<Button>();
			ActionButton actionButton = action.AddComponent<ActionButton>();
			actionButton.buttonText = MakeText("Label", action.transform);
			actionButton.additionalText = MakeText("Price", action.transform);

			GameObject floor = Make("Floor");
			CombatHandler handler = floor.AddComponent<CombatHandler>();
			Button endTurn = MakeButton("EndTurn", null, handler.EnemyTurn);
			endTurn.gameObject.AddComponent<EndTurnButton>();

			Make("Coins").AddComponent<Text>().gameObject.AddComponent<CoinsCounter>();

			GameObject skills = Make("ActiveSkills");
			ActiveSkillsHandler active = skills.AddComponent<ActiveSkillsHandler>();
			for (int i = 0; i < 4; i++)
			{
				int slot = i;
				Button b = MakeButton("Skill" + i, skills.transform, null);
				MakeImage("Icon", b.transform);
				MakeText("Text", b.transform);
				Hover(b.gameObject, () => active.SetTooltip(slot));
				active.skillButtons.Add(b);
			}
			active.cancelButton = MakeButton("Cancel", skills.transform, active.CancelTargetSkill);

			GameObject passives = Make("PassiveSkills");
			PassiveSkillsHandler passive = passives.AddComponent<PassiveSkillsHandler>();
			for (int i = 0; i < 9; i++)
			{
				int slot = i;
				Image panel = MakeImage("Passive" + i, passives.transform);
				MakeImage("Icon", panel.transform);
				Hover(panel.gameObject, () => passive.SetTooltip(slot));
				passive.skillPanels.Add(panel);
			}

			GameObject gameOver = Make("GameOverWindow");
			GameOverWindow window = gameOver.AddComponent<GameOverWindow>();
			MakeButton("Restart", gameOver.transform, window.Restart);

			GameObject canvas = Make("TooltipCanvas");
			canvas.AddComponent<RectTransform>();
			canvas.AddComponent<TooltipCanvas>();
			GameObject panelObject = Make("Tooltip", canvas.transform);
			Tooltip tooltip = panelObject.AddComponent<Tooltip>();
			tooltip.nameText = MakeText("Name", panelObject.transform);
			tooltip.descText = MakeText("Description", panelObject.transform);
			tooltip.additionalText = MakeText("Extra", panelObject.transform);

			CombatFloor combat = floor.AddComponent<CombatFloor>();
			combat.roomPrefab = room;
			combat.heroPrefab = hero;
			combat.enemyPrefabs = enemies;
			combat.healWellPrefab = healPool;
			combat.stairsPrefab = stairs;
			combat.chestPrefab = chest;
			combat.itemChestPrefab = artifactChest;
			combat.lockTrapPrefab = lockTrap;
		}

		static void BuildTransitionLevel()
		{
			MakeCamera();
			GameObject menuObject = Make("TransitionMenu");
			TransitionMenu menu = menuObject.AddComponent<TransitionMenu>();
			menu.heroPrefab = hero;
			MakeButton("NextLevel", menuObject.transform, menu.LoadNextLevel);
			MakeButton("Inventory", menuObject.transform, menu.OpenInventory);

			GameObject upgradeObject = Make("UpgradeManager");
			UpgradeManager upgrades = upgradeObject.AddComponent<UpgradeManager>();
			upgrades.healthButton = MakeButton("HealthUp", upgradeObject.transform, upgrades.UpgradeHealth);
			upgrades.healthPriceText = MakeText("HealthPrice", upgradeObject.transform);
			upgrades.healthCount = MakeText("Health", upgradeObject.transform);
			upgrades.damageButton = MakeButton("DamageUp", upgradeObject.transform, upgrades.UpgradeDamage);
			upgrades.damagePriceText = MakeText("DamagePrice", upgradeObject.transform);
			upgrades.damageCount = MakeText("Damage", upgradeObject.transform);

			Make("Coins").AddComponent<Text>().gameObject.AddComponent<CoinsCounter>();

			GameObject panel = Make("InventoryManager");
			InventoryManager inventory = panel.AddComponent<InventoryManager>();
			for (int i = 0; i < 9; i++)
			{
				int slot = i;
				Button item = MakeButton("Item" + i, panel.transform, () => inventory.SelectItem(slot));
				MakeImage("Icon", item.transform);
				inventory.itemButtons.Add(item);
			}
			MakeButton("Close", panel.transform, inventory.CloseInventory);

			GameObject infoObject = Make("ItemInfo", panel.transform);
			ItemInfo info = infoObject.AddComponent<ItemInfo>();
			info.aName = MakeText("Name", infoObject.transform);
			info.aDesc = MakeText("Description", infoObject.transform);
			info.sellButton = MakeButton("Sell", infoObject.transform, inventory.SellArtifact);
			info.sellPrice = MakeText("Price", info.sellButton.transform, "0");
			info.rerollButton = MakeButton("Reroll", infoObject.transform, inventory.RerollArtifact);
			info.rerollPrice = MakeText("Price", info.rerollButton.transform, "0");
			for (int i = 0; i < 2; i++)
			{
				int slot = i;
				GameObject skillObject = Make("SkillInfo" + i, infoObject.transform);
				SkillInfo skill = skillObject.AddComponent<SkillInfo>();
				skill.skillName = MakeText("Name", skillObject.transform);
				skill.skillDesc = MakeText("Description", skillObject.transform);
				skill.activate = MakeButton("Activate" + i, skillObject.transform, () => inventory.ToggleArtifact(slot));
				skill.activateText = MakeText("Label", skill.activate.transform);
				info.skills.Add(skill);
			}
		}
	}
}
