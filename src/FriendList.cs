/*
 * Serializable wrapper that lets a list of friend entries be turned into JSON.
 */
using System;
using System.Collections.Generic;

namespace Zalvevex
{
	[Serializable]
	public class FriendList
	{
		public List<FriendEntry> detail;
	}
}
