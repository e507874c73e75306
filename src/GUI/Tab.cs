/*
 * Base for tab contents that a TabButton opens and closes.
 */
using Zalvevex.Common;

namespace Zalvevex.GUI
{
	public abstract class Tab : Base
	{
		public abstract void Open();

		public abstract void Close();
	}
}
