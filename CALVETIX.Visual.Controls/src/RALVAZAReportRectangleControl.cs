/*
 * Rectangle shape control built on RALVAZAReportShapeControl, exposing the rounded-corner setting
 * of its ShapeRectangle.
 */
using DevExpress.XtraPrinting.Shape;

namespace CALVETIX.Visual.Controls
{
	public class RALVAZAReportRectangleControl : RALVAZAReportShapeControl
	{
		#region Private properties

		private ShapeRectangle ShapeRectangle
		{
			get
			{
				return Shape as ShapeRectangle;
			}
			set
			{
				Shape = value;
			}
		}
		#endregion

		#region Public properties

		/// <summary>
		/// Reads 1 and ignores writes whenever Shape has been replaced by a non-rectangle shape.
		/// </summary>
		public int Fillet
		{
			get
			{
				if (ShapeRectangle != null)
					return ShapeRectangle.Fillet;

				return 1;
			}
			set
			{
				if (ShapeRectangle != null)
					ShapeRectangle.Fillet = value;
			}
		}
		#endregion

		#region Constructors

		public RALVAZAReportRectangleControl()
			: base()
		{
			Shape = new ShapeRectangle();
		}
		#endregion
	}
}
