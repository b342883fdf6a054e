using System;
using System.Collections.Generic;
using UnityEngine;

using Alexandria.ItemAPI;

namespace Qaday
{
	/// <summary>
	/// A passive item that is worn on the player: while it is held, a banner sprite follows the player
	/// and shows the sprite for the direction that the player faces.
	/// </summary>
	public class BannerPassive : PassiveItem
	{
		// Each facing angle's octant (0 right, counter-clockwise) gives the direction's place in the
		// order of SetSpriteNames and the offsets: up, down, left, right, up-left, up-right, down-left, down-right.
		static readonly int[] DirectionOfOctant = { 3, 5, 0, 4, 2, 6, 1, 7 };

		public Vector2 upOffset, downOffset, leftOffset, rightOffset, upLeftOffset, upRightOffset, downLeftOffset, downRightOffset;
		public float heightOffGround;
		public bool visibleDuringRoll;

		public string[] spriteNames;
		public tk2dSpriteCollectionData bannerCollection;
		/// <summary>The banner on the player who holds the item; null while nobody does.</summary>
		public tk2dSprite banner;

		public void SetSpriteNames(string up, string down, string left, string right, string upLeft, string upRight, string downLeft, string downRight)
		{
			spriteNames = new[] { up, down, left, right, upLeft, upRight, downLeft, downRight };
		}

		/// <summary>Loads each path into a collection named after name, under the name at the same place in SetSpriteNames.</summary>
		public void SetupBannerSprites(string name, List<string> spritePaths)
		{
			GameObject holder = new GameObject(name + "_Banner");
			FakePrefab.MarkAsFakePrefab(holder);
			holder.SetActive(false);
			bannerCollection = SpriteBuilder.ConstructCollection(holder, name + "_BannerCollection");
			for (int i = 0; i < spritePaths.Count; i++)
				SpriteBuilder.AddSpriteToCollection(spritePaths[i], bannerCollection, spriteNames[i]);
		}

		public override void Pickup(PlayerController player)
		{
			base.Pickup(player);
			banner = new GameObject(name + "_Banner").AddComponent<tk2dSprite>();
			banner.HeightOffGround = heightOffGround;
			Update();
		}

		public override void Drop(PlayerController player)
		{
			Destroy(banner.gameObject);
			banner = null;
			base.Drop(player);
		}

		public void Update()
		{
			if (banner == null)
				return;
			int octant = ((int)Math.Round(Owner.FacingDirection / 45f) % 8 + 8) % 8;
			int direction = DirectionOfOctant[octant];
			Vector2 offset = direction switch
			{
				0 => upOffset, 1 => downOffset, 2 => leftOffset, 3 => rightOffset,
				4 => upLeftOffset, 5 => upRightOffset, 6 => downLeftOffset, _ => downRightOffset
			};
			banner.SetSprite(bannerCollection, bannerCollection.GetSpriteIdByName(spriteNames[direction]));
			banner.position = Owner.CenterPosition + offset;
			banner.hidden = Owner.IsDodgeRolling && !visibleDuringRoll;
		}
	}
}
