// Stand-in for the Alexandria item library: a small working replacement, written from the plug-in's
// calls, for the members it uses. Images are read with StbImageSharp.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using StbImageSharp;
using UnityEngine;

namespace Alexandria.ItemAPI
{
	public static class ItemBuilder
	{
		public enum CooldownType { Timed }

		/// <summary>The registered items by console id, "prefix:item_name".</summary>
		public static readonly Dictionary<string, PickupObject> ConsoleIds = new Dictionary<string, PickupObject>();

		/// <summary>Names the item after its GameObject, gives it a new pickup id and registers its console id.</summary>
		public static void SetupItem(PickupObject item, string shortDesc, string longDesc, string idPool)
		{
			item.itemName = item.gameObject.name;
			item.shortDescription = shortDesc;
			item.longDescription = longDesc;
			item.PickupObjectId = PickupObjectDatabase.Objects.Count;
			PickupObjectDatabase.Objects.Add(item);
			ConsoleIds[$"{idPool}:{item.itemName.ToLower().Replace(' ', '_')}"] = item;
		}

		/// <summary>Puts a sprite of the image embedded in the caller's assembly at resourcePath on obj.</summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void AddSpriteToObject(string name, string resourcePath, GameObject obj)
		{
			tk2dSpriteCollectionData collection = SpriteBuilder.ConstructCollection(obj, name);
			int id = SpriteBuilder.AddSpriteToCollection(Assembly.GetCallingAssembly(), resourcePath, collection, name);
			obj.AddComponent<tk2dSprite>().SetSprite(collection, id);
		}

		public static void SetCooldownType(PlayerItem item, CooldownType cooldownType, float value)
		{
			item.timeCooldown = value;
		}

		public static void AddPassiveStatModifier(PickupObject item, PlayerStats.StatType statType, float amount, StatModifier.ModifyMethod method)
		{
			item.passiveStatModifiers.Add(new StatModifier { statToBoost = statType, amount = amount, modifyType = method });
		}
	}

	public static class SpriteBuilder
	{
		/// <summary>Game units per pixel: sprites are drawn at 16 pixels a unit.</summary>
		const float UnitsPerPixel = 1 / 16f;

		public static tk2dSpriteCollectionData ConstructCollection(GameObject obj, string name)
		{
			tk2dSpriteCollectionData collection = obj.AddComponent<tk2dSpriteCollectionData>();
			collection.spriteCollectionName = name;
			return collection;
		}

		/// <summary>Adds the image embedded in the caller's assembly at resourcePath (plus ".png") to the collection under name.</summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int AddSpriteToCollection(string resourcePath, tk2dSpriteCollectionData collection, string name)
		{
			return AddSpriteToCollection(Assembly.GetCallingAssembly(), resourcePath, collection, name);
		}

		internal static int AddSpriteToCollection(Assembly assembly, string resourcePath, tk2dSpriteCollectionData collection, string name)
		{
			string resource = "." + resourcePath.Replace('/', '.') + ".png";
			string found = assembly.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith(resource));
			if (found == null)
				throw new FileNotFoundException($"No image is embedded at {resourcePath}.png");
			ImageInfo? image;
			using (Stream stream = assembly.GetManifestResourceStream(found))
				image = ImageInfo.FromStream(stream);
			float width = image.Value.Width * UnitsPerPixel, height = image.Value.Height * UnitsPerPixel;
			tk2dSpriteDefinition definition = new tk2dSpriteDefinition { name = name };
			definition.positions = new[] { new Vector2(0, 0), new Vector2(width, 0), new Vector2(0, height), new Vector2(width, height) };
			collection.spriteDefinitions = collection.spriteDefinitions.Append(definition).ToArray();
			return collection.spriteDefinitions.Length - 1;
		}
	}

	public static class FakePrefab
	{
		/// <summary>The objects kept as prefab templates.</summary>
		public static readonly HashSet<GameObject> Prefabs = new HashSet<GameObject>();

		public static void MarkAsFakePrefab(GameObject obj) { Prefabs.Add(obj); }
	}

	public static class CustomSynergies
	{
		/// <summary>Adds a synergy of the items that the console ids name to the game's synergies; the game's own items go by their bare names.</summary>
		public static AdvancedSynergyEntry Add(string name, List<string> mandatoryConsoleIDs, List<string> optionalConsoleIDs = null)
		{
			AdvancedSynergyEntry entry = new AdvancedSynergyEntry
			{
				NameKey = name,
				MandatoryItemIDs = mandatoryConsoleIDs.Select(PickupId).ToList(),
				OptionalItemIDs = (optionalConsoleIDs ?? new List<string>()).Select(PickupId).ToList(),
				statModifiers = new List<StatModifier>()
			};
			GameManager.Synergies.Add(entry);
			return entry;
		}

		static int PickupId(string consoleId)
		{
			PickupObject item = consoleId.Contains(':')
				? ItemBuilder.ConsoleIds.GetValueOrDefault(consoleId)
				: PickupObjectDatabase.Objects.FirstOrDefault(o => o != null && o.name == consoleId);
			if (item == null)
				throw new KeyNotFoundException($"No item has the console id {consoleId}");
			return item.PickupObjectId;
		}
	}
}

namespace Alexandria.Misc
{
	public static class GoopUtility
	{
		public static GoopDefinition CharmGoopDef => GoopDatabase.Charm;
	}

	public static class AnimationExtensions
	{
		/// <summary>Adds a clip with one frame per sprite id of the collection to the animator's library.</summary>
		public static tk2dSpriteAnimationClip AddAnimation(this tk2dSpriteAnimator animator, tk2dSpriteCollectionData collection, List<int> spriteIDs, string clipName, tk2dSpriteAnimationClip.WrapMode wrapMode)
		{
			if (animator.Library == null)
				animator.Library = new tk2dSpriteAnimation();
			tk2dSpriteAnimationClip clip = new tk2dSpriteAnimationClip
			{
				name = clipName,
				wrapMode = wrapMode,
				frames = spriteIDs.Select(id => new tk2dSpriteAnimationFrame { spriteCollection = collection, spriteId = id }).ToArray()
			};
			animator.Library.clips = animator.Library.clips.Append(clip).ToArray();
			return clip;
		}

		/// <summary>Moves the definition's corners so that the anchor point lies at the origin.</summary>
		public static void ConstructOffsetsFromAnchor(this tk2dSpriteDefinition definition, tk2dBaseSprite.Anchor anchor)
		{
			Vector2 min = definition.positions[0], max = definition.positions[3];
			int column = (int)anchor % 3, row = (int)anchor / 3;
			Vector2 point = new Vector2(min.x + (max.x - min.x) * column / 2, min.y + (max.y - min.y) * row / 2);
			for (int i = 0; i < definition.positions.Length; i++)
				definition.positions[i] = definition.positions[i] - point;
		}
	}
}
