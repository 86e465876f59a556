// Stand-in for SimpleJSON's node: an object, an array or a plain value read by JSON.Parse.
using System.Collections.Generic;

namespace SimpleJSON
{
	public class JSONNode
	{
		internal Dictionary<string, JSONNode> members;
		internal List<JSONNode> items;
		private string value = "";

		internal JSONNode()
		{
		}

		internal JSONNode(string value)
		{
			this.value = value;
		}

		/// <summary>
		/// The member with that key, or null when this is not an object or has no such key.
		/// </summary>
		public JSONNode this[string key]
		{
			get
			{
				JSONNode node;
				if (members != null && members.TryGetValue(key, out node))
					return node;
				return null;
			}
		}

		/// <summary>
		/// The array item at that index, or null when this is not an array or the index is outside it.
		/// </summary>
		public JSONNode this[int index]
		{
			get
			{
				if (items != null && index >= 0 && index < items.Count)
					return items[index];
				return null;
			}
		}

		/// <summary>
		/// Members of an object or items of an array; 0 for a plain value.
		/// </summary>
		public int Count
		{
			get
			{
				if (members != null)
					return members.Count;
				if (items != null)
					return items.Count;
				return 0;
			}
		}

		/// <summary>
		/// The text of a plain value (a string's content, a number or true/false as written);
		/// empty for an object or array.
		/// </summary>
		public string Value
		{
			get { return value; }
		}
	}
}
