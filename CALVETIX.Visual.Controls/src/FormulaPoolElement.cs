/*
 * Holds a formula text fixed at construction and returns that same text from both Formula and the
 * pool Content property, so the two always agree.
 */
namespace CALVETIX.Visual.Controls
{
	public class FormulaPoolElement: FormulaElement, IPoolObject
	{
		public FormulaPoolElement(string name, string desc, string formula):base (name, desc)
		{
			elemFormula = formula;
		}

		private readonly string elemFormula = string.Empty;
		public string Formula
		{
			get {return elemFormula;}
		}

		#region IPoolObject Members
		public string Content
		{
			get {return elemFormula;}
		}
		#endregion
	}
}
