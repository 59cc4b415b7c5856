/*
 * Holds one decoded code: type name, text and bounding rectangle.
 */
using System.Drawing;

namespace MivaVan.Engine
{
	public class BarcodeResult
	{
		public string BarType { get; set; }

		public string Content { get; set; }

		public Rectangle Rectangle { get; set; }
	}
}
