/*
 * Scrolled list that renders TopContributorsData entries with TopContributorsElement.
 */
using UnityEngine;
using Zalvevex.Common.GUI;
using Zalvevex.Http;
using Zalvevex.GUI;

namespace Zalvevex.GUI
{
	public class TopContributorsList : ScrolledList<TopContributorsData, TopContributorsElement>
	{
	}
}
