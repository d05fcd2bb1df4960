/*
 * Base for backdrops drawn through a GLDevice. It keeps the device for subclasses, and its Render
 * and Dispose do nothing, so a plain instance leaves the frame untouched.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using Microsoft.VisualC;

namespace Xceed.Chart.GLCore
{
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class GLBackground: System.IDisposable
	{
		protected GLDevice m_pDevice;

		public GLBackground(GLDevice pDevice)
		{
			m_pDevice = pDevice;
		}

		public virtual void Dispose()
		{
		}

		//*********************************************************************
		// Render
		// This update the background backdrop
		//********************************************************************
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public virtual void Render()
		{
		}
	}
}
