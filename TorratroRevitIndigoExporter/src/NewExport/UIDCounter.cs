/*
 * Hands out sequential SceneNodeUIDs beginning at the given start value, which defaults to 1. Each
 * call returns the current value, then increments the counter.
 */
using System;

namespace Torratro.Revit.IndigoExporter.NewExport
{
	public class UIDCounter
	{
		public UIDCounter(UInt32 start = 1)
		{
			m_uid_counter = start;
		}

		public SceneNodeUID GetCurrentUIDAndIncrementCounter()
		{
			uint ret_val = m_uid_counter;
			m_uid_counter++;
			return new SceneNodeUID(ret_val);
		}

		public UInt32 GetCurrentCounter()
		{
			return m_uid_counter;
		}
		
		uint m_uid_counter = 1;
	}
}
