/*
 * Lists the tricks that have a Trick item, sorted by required level, and opens the trick popup
 * when an element reports a details click.
 */
using System.Collections.Generic;
using System.Linq;
using Zalvevex.Common;
using Zalvevex.Common.GUI;

namespace Zalvevex.GUI
{
	public class TrickList : ScrolledList<Trick, TrickListElement>, IGameRestart
	{
		public TrickPopup _trickPopup;

		protected override void Awake()
		{
			base.Awake();
			// Elements raise a static event, so the list subscribes once and removes the handler
			// on restart.
			TrickListElement.TrickDetailsClicked.Add(OnTrickDetailsClicked);
		}

		public void OnGameRestart()
		{
			TrickListElement.TrickDetailsClicked.Remove(OnTrickDetailsClicked);
		}

		protected override void Start()
		{
			base.Start();
			Refresh();
		}

		public void Refresh()
		{
			// Definitions without a TrickItem are skipped. LINQ orderby is stable, so tricks with
			// the same level keep their definition order.
			var tricksSorted =
				from def in Manager<TrickManager>.Instance.TrickDefinitions
				where def.TrickItem != null
				select new ItemWithLevel<Trick, int>(def.TrickItem, def.TrickItem.RequiredLevel)
				into x
				orderby x.level
				select x.item;
			var unlockedCount = Manager<TrickManager>.Instance.TrickDefinitions.Count;
			LoadView(tricksSorted);
		}

		private void OnTrickDetailsClicked(Trick aTrick)
		{
			_trickPopup.Show(aTrick);
		}
	}
}
