/*
 * Marks the interop context node type as not needing a context, through a static flag set to
 * false.
 */
using System.Resources;
using System.Runtime.CompilerServices;
using msclr;

namespace msclr.interop
{
	internal class InteropContextNode : context_node_base
	{
		public static bool _Needs_Context = false;
	}
}
