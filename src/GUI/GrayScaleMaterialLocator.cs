/*
 * Exposes the shared grayscale material used to dim locked tricks.
 */
using Zalvevex.Common;
using UnityEngine;

namespace Zalvevex.GUI
{
	public class GrayScaleMaterialLocator : Manager<GrayScaleMaterialLocator>
	{
		public Material grayScaleMaterial;
	}
}
