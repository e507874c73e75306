/*
 * Provides an invisible uGUI raycast target. Geometry and rebuild are empty, so nothing is drawn,
 * but the rectangle still captures pointer raycasts through the base Graphic logic.
 */
using UnityEngine.UI;

namespace Zalvevex.GUI
{
	// https://forum.unity3d.com/threads/ignore-box-to-capture-raycast-in-ugui.265219/
	// ignores box to capture raycast 
	public class BlankControl : Graphic
	{
		public override bool Raycast(UnityEngine.Vector2 sp, UnityEngine.Camera eventCamera)
		{
			return base.Raycast(sp, eventCamera);
		}

		protected override void UpdateGeometry()
		{
			//no
		}

		public override void Rebuild(CanvasUpdate update)
		{
			// no
		}
	}
}
