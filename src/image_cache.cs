using System.Collections.ObjectModel;
using System.Windows.Media.Imaging;
namespace wpfdialogs
{
	/// <summary>
	/// Optimization: Cache the images that were drawn
	/// (referenced by name, size and position) so that we don't 
	/// have to keep loading SVG all the time.
	/// </summary>
	public class Image_cache
	{
		/// <summary>
		/// Value type, so the foreach in TryGetValue iterates copies; edits to an element would not
		/// reach the cache.
		/// </summary>
		private struct Image_cache_elem
		{
			public string m_name;
			public int m_width, m_height;
			public int m_pos_x, m_pos_y;
			public BitmapSource m_bitmap;
		};
		/// <summary>
		/// Lookup is a linear scan; adding the same key twice keeps both entries and TryGetValue
		/// returns the first added.
		/// </summary>
		private Collection<Image_cache_elem> m_cache = 
			new Collection<Image_cache_elem> ();
		public void Add(string p_name, int p_width, int p_height,
			int p_pos_x, int p_pos_y, BitmapSource p_bitmap)
		{
			Image_cache_elem e;
			e.m_name = p_name;
			e.m_width = p_width;
			e.m_height = p_height;
			e.m_pos_x = p_pos_x;
			e.m_pos_y = p_pos_y;
			e.m_bitmap = p_bitmap;
			m_cache.Add (e);
		}
		public bool TryGetValue(string p_name, int p_width, int p_height,
			int p_pos_x, int p_pos_y, out BitmapSource p_bitmap)
		{
			foreach (Image_cache_elem p in m_cache) {
				// All five fields must match, so the same name drawn at another size or position
				// is a miss.
				if (p.m_name == p_name
					&& p.m_width == p_width
					&& p.m_height == p_height
					&& p.m_pos_x == p_pos_x
					&& p.m_pos_y == p_pos_y)
				{
					p_bitmap = p.m_bitmap;
					return true;
				}
			}
			// The out parameter must be assigned on every path, so a miss returns null alongside
			// false.
			p_bitmap = null;
			return false;
		}
		public void Clear()
		{
			m_cache.Clear ();
		}
	}
}
