/*
 * Computes a rectangle for each client object inside a layout area and passes each one to
 * OnUpdateClientBounds; it never moves clients itself. Any change to Layout, LayoutArea or the
 * client list recomputes all bounds at once, in the order the clients were added. Nothing is
 * reported while there are no clients, while the area is too small, or for a LayoutType other than
 * free, vertical tile, horizontal tile or best fit.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;

namespace Engine.Tools
{
	public class LayoutManager
	{
		LayoutType		m_LayoutType;
		Rectangle		m_LayoutArea;
		ArrayList		m_LayoutClients;
		ArrayList		m_LayoutClientBounds;
		/// <summary>
		/// Fixed client size, used only by the free layout.
		/// </summary>
		Size			m_FreeSize;
		/// <summary>
		/// Margin kept around and between cells in best-fit mode.
		/// </summary>
		Size			m_BestFitPadding;

		public delegate void LayoutManagerHandler(object _client, Rectangle _bounds);
		public event LayoutManagerHandler OnUpdateClientBounds;

		public event EventHandler OnLayoutChanged;

		public LayoutType Layout
		{
			get { return m_LayoutType; }
			set
			{
				// OnLayoutChanged fires before bounds are recomputed, so its handlers see the new
				// type before any client has been given new bounds.
				m_LayoutType = value;
				if (OnLayoutChanged != null)
					OnLayoutChanged(this, null);

				UpdateClientBounds();
			}
		}

		public Rectangle LayoutArea
		{
			get { return m_LayoutArea; }
			set
			{
				m_LayoutArea = value;
				UpdateClientBounds();
			}
		}

		public LayoutManager()
		{
			m_LayoutClients = new ArrayList();
			m_LayoutClientBounds = new ArrayList();
			m_FreeSize = new Size(320, 240);
			m_BestFitPadding = new Size(5, 5);
		}

		/// <summary>
		/// Empties both lists without raising events, so clients keep the bounds they were last
		/// given.
		/// </summary>
		public void Suicide()
		{
			m_LayoutClientBounds.Clear();
			m_LayoutClients.Clear();
		}

		public void AddClient(object _client)
		{
			m_LayoutClients.Add(_client);
			UpdateClientBounds();
		}

		public void RemoveClient(object _client)
		{
			m_LayoutClients.Remove(_client);
			UpdateClientBounds();
		}

		public ArrayList Clients
		{
			get { return m_LayoutClients; }
		}

		void UpdateClientBounds()
		{
			if (m_LayoutType == LayoutType.Free)
			{
				UpdateClientBoundsToFree();
			}
			else if (m_LayoutType == LayoutType.VerticalTile)
			{
				UpdateClientBoundsToVerticalTile();
			}
			else if (m_LayoutType == LayoutType.HorizontalTile)
			{
				UpdateClientBoundsToHorizontalTile();
			}
			else if (m_LayoutType == LayoutType.BestFit)
			{
				UpdateClientBoundsToBestFit();
			}
		}

		void UpdateClientBoundsToFree()
		{
			if (m_LayoutClients.Count == 0)
				return;

			if (m_LayoutArea.Width == 0 || m_LayoutArea.Height == 0)
				return;

			for (int i=0; i<m_LayoutClients.Count; i++)
			{
				// Two columns of fixed-size cells with 5-pixel gaps; client 3, for example, lands
				// in column 1, row 1: left = Left + 10 + 320 = Left + 330, top = Top + 10 + 240 =
				// Top + 250.
				int left_factor = i % 2;
				int top_factor = i / 2;

				Rectangle bounds = new Rectangle(m_LayoutArea.Left + (left_factor+1) * 5 + left_factor * m_FreeSize.Width, 
					m_LayoutArea.Top + (top_factor+1) * 5 + top_factor * m_FreeSize.Height, 
					m_FreeSize.Width, 
					m_FreeSize.Height);

				if (OnUpdateClientBounds != null)
					OnUpdateClientBounds(m_LayoutClients[i], bounds);
			}
		}

		void UpdateClientBoundsToVerticalTile()
		{
			if (m_LayoutClients.Count == 0)
				return;

			if (m_LayoutArea.Width == 0 || m_LayoutArea.Height == 0)
				return;

			// A 5-pixel gap goes before each client and after the last; width 1000 with 3 clients
			// gives (1000 - 20) / 3 = 326, and integer division drops the remainder.
			int client_width = (m_LayoutArea.Width - (m_LayoutClients.Count + 1) * 5) / m_LayoutClients.Count;
			for (int i=0; i<m_LayoutClients.Count; i++)
			{
				Rectangle bounds = new Rectangle(m_LayoutArea.Left + (i)*client_width + (i+1)*5, 
					m_LayoutArea.Top + 5, 
					client_width, 
					m_LayoutArea.Height - 38);

				if (OnUpdateClientBounds != null)
					OnUpdateClientBounds(m_LayoutClients[i], bounds);
			}
		}

		void UpdateClientBoundsToHorizontalTile()
		{
			if (m_LayoutClients.Count == 0)
				return;

			if (m_LayoutArea.Width == 0 || m_LayoutArea.Height == 0)
				return;

			// Clients are stacked with 5-pixel gaps; height 600 with 2 clients gives (600 - 15 -
			// 28) / 2 = 278.
			int client_height = (m_LayoutArea.Height - (m_LayoutClients.Count + 1) * 5 - 28)/m_LayoutClients.Count;
			for (int i=0; i<m_LayoutClients.Count; i++)
			{
				Rectangle bounds = new Rectangle(m_LayoutArea.Left + 5, 
					m_LayoutArea.Top + (i)*client_height + (i+1)*5, 
					m_LayoutArea.Width - 10, 
					client_height);

				if (OnUpdateClientBounds != null)
					OnUpdateClientBounds(m_LayoutClients[i], bounds);
			}
		}

		void UpdateClientBoundsToBestFit()
		{
			if (m_LayoutClients.Count == 0)
				return;

			if (m_LayoutArea.Width < 30 || m_LayoutArea.Height < 30)
				return;

			int svWidth = m_LayoutArea.Width - 2 * m_BestFitPadding.Width;
			int svHeight = m_LayoutArea.Height - 2 * m_BestFitPadding.Height - 23;

			// Starts from a near-square grid big enough for every client, turned upright when the
			// usable area is taller than wide; 3 clients give 2 columns by 2 rows.
			int cols = (int)Math.Ceiling(Math.Sqrt(m_LayoutClients.Count));
			int rows = (int)Math.Ceiling((double)m_LayoutClients.Count / cols);

			if (svWidth < svHeight)
			{ 
				int swap = cols; cols = rows; rows = swap; 
			}

			int newCols = cols;
			int newRows = rows;
			bool bestFit = newCols * newRows == m_LayoutClients.Count;
			double svRatio = (double)svWidth / (double)svHeight;
			double vnRatio = (double)newCols / (double)newRows;
			// While the grid has empty cells, it is stretched along the longer side (a square area
			// counts as tall), and each step is kept unless its aspect ratio ends strictly further
			// from the area's. For 3 clients in 800 by 400, 2x2 (ratio 1) becomes 3x1 (ratio 3),
			// which is equally far from 2, so it is kept and fills exactly.
			while(!bestFit)
			{
				if (svWidth > svHeight)
				{
					newCols++;
					if (newRows > 1) 
						newRows--;
					while (newCols * newRows < m_LayoutClients.Count)
					{
						newCols++;
					}
				}
				else
				{
					newRows++;
					if (newCols > 1) 
						newCols--;
					while (newCols * newRows < m_LayoutClients.Count)
					{
						newRows++;
					}
				}
				double ratio = (double)newCols / (double)newRows;
				if (Math.Abs(svRatio - vnRatio) < Math.Abs(svRatio - ratio))
				{
					break;
				}
				cols = newCols;
				rows = newRows;
				vnRatio = ratio;
				bestFit = newCols * newRows == m_LayoutClients.Count;
			}

			int vnWidth = (int)Math.Floor((double)svWidth/cols);
			int vnHeight = (int)Math.Floor((double)svHeight/rows);

			for(int i=0; i<m_LayoutClients.Count; i++)
			{
				// Positions are offsets from the padding alone, not from LayoutArea's Left and Top
				// as in the other modes, and the padding is also taken off each cell's size.
				Rectangle bounds = new Rectangle(m_BestFitPadding.Width + (i % cols) * vnWidth, 
					m_BestFitPadding.Height + (i / cols)*vnHeight, 
					vnWidth - m_BestFitPadding.Width, 
					vnHeight - m_BestFitPadding.Height);

				if (OnUpdateClientBounds != null)
					OnUpdateClientBounds(m_LayoutClients[i], bounds);
			}
		}
	}
}
