/*
 * Holds the interval parts of one horizontal band, kept sorted by start time, together with the
 * band's vertical placement and colour. Callers see the parts only through a read-only wrapper
 * over the same list, so additions and removals go through AddPart and RemovePart, which also keep
 * each part's Band reference in step. The hit test and the range query depend on that order and on
 * pixel positions set by the timeline control.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Collections.ObjectModel;

namespace Engine.Controls.Timeline
{
    internal class ObmenoTimeLineBand
    {
        private List<ObmenoIntervalPart> m_Parts;
        private ReadOnlyCollection<ObmenoIntervalPart> m_roParts;
        public IList<ObmenoIntervalPart> Parts
        {
            get { return m_roParts; }
        }
        public int StartY = 2;
        public int Height = 20;
        public Color BackColor = Color.Yellow;

        public ObmenoTimeLineBand()
        {
            m_Parts = new List<ObmenoIntervalPart>();
            m_roParts = m_Parts.AsReadOnly();
        }

        public void AddPart(ObmenoIntervalPart part)
        {
            part.Band = this;
            if (m_Parts.Count == 0)
            {
                m_Parts.Add(part);
            }
            else
            {
                // ensure parts are sorted
                for (int i = 0; i < m_Parts.Count; i++)
                {
                    // Inserting before the first part with a strictly later start keeps equal
                    // starts in insertion order: adding A at 9:00, B at 10:00, then C at 9:00
                    // gives A, C, B.
                    if (m_Parts[i].StartTime > part.StartTime)
                    {
                        m_Parts.Insert(i, part);
                        return;
                    }
                }
                m_Parts.Add(part);
            }
        }

        public void RemovePart(ObmenoIntervalPart part)
        {
            if (m_Parts.Remove(part))
            {
                // if removed, clear the band reference
                part.Band = null;
            }
        }

        public void ClearParts()
        {
            m_Parts.Clear();
        }

        public ObmenoIntervalPart GetPartAt(int posX)
        {
            for (int i = 0; i < m_Parts.Count; i++)
            {
                if (m_Parts[i].StartPos <= posX && m_Parts[i].EndPos >= posX)
                {
                    return m_Parts[i];
                }
            }

            return null;
        }

        public List<ObmenoIntervalPart> GetPartsBetween(int startX, int endX)
        {
            List<ObmenoIntervalPart> parts = new List<ObmenoIntervalPart>();
            for (int i = 0; i < m_Parts.Count; i++)
            {
                ObmenoIntervalPart p = m_Parts[i];
                // Parts ending left of the window are skipped; because the list is sorted by
                // start, the first part starting right of endX ends the scan. For startX 100 and
                // endX 300, a part at 50–120 is returned, but one at 50–100 is not, since it
                // neither starts inside the window nor ends past startX.
                if (p.EndPos >= startX)
                {
                    if ((p.StartPos >= startX && p.StartPos <= endX) ||
                        (p.EndPos > startX && p.StartPos <= endX))
                    {
                        parts.Add(p);
                    }
                    else if (p.StartPos > endX)
                    {
                        break;
                    }
                }
            }

            return parts;
        }
    }
}
