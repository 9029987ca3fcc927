/*
 * Marks a field with the name of a related atlas asset field, which defaults to empty.
 */
using UnityEngine;

namespace Spine.Unity
{
	public class SpineAtlasRegion : PropertyAttribute
	{
		public string atlasAssetField;

		public SpineAtlasRegion (string atlasAssetField = "")
		{
			this.atlasAssetField = atlasAssetField;
		}
	}
}
