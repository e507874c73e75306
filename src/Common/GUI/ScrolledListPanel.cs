/*
 * Declares ScrolledPanel, an empty MonoBehaviour with no fields or methods.
 */
using Zalvevex.Common.GUI;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Zalvevex.Common.GUI
{
	public class
		ScrolledPanel : MonoBehaviour
	{
	}
}
