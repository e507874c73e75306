/*
 * A team list that sorts its teams by ascending Position and materialises the result into a list
 * before the base list displays it.
 */
using System.Collections.Generic;
using Zalvevex.Common.GUI;
using Zalvevex.Http;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Zalvevex.GUI
{
	public class TopTeamsList : ScrolledList<Team, TopTeamsElement>
	{
		public override void LoadView(IEnumerable<Team> elements)
		{
			elements = elements.OrderBy( x => x.Position).ToList();
			base.LoadView(elements);
		}
	}
}
