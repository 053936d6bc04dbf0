/*
 * A named document whose Name is a plain field that starts empty, and which always reports itself
 * as dirty.
 */
using System;
using CALVETIX.Shared;

namespace CALVETIX.IPEmotion.Model
{
	public class BaseDocument : NamedDocument
	{
		public BaseDocument()
			: base()
		{
		}

		private string name = String.Empty;
		public override string Name
		{
			get { return name; }
			set
			{
				name = value;
			}
		}

		public override bool IsDirty
		{
			get { return true; }
		}
	}
}
