/*
 * Draws a four-cornered face from v1 to v4 in immediate mode, and its outline. When the device
 * asks for normals, the face goes out as two triangles with face normals. It also draws a recessed
 * floor frame.
 */
namespace Xceed.Chart.GLCore;

using System;
using System.ComponentModel;

public class GLQuad : GLPrimitive
{
	public unsafe GLVector v1;

	public unsafe GLVector v2;

	public unsafe GLVector v3;

	public unsafe GLVector v4;

	[EditorBrowsableAttribute(EditorBrowsableState.Never)]
	public override void Render()
	{
		// Each half gets its own normal from edges leaving v2: (v4 - v2) x (v1 - v2) for triangle
		// v1, v2, v4, and (v3 - v2) x (v4 - v2) for triangle v4, v2, v3. A non-flat quad therefore
		// shades each half by its own plane.
		if (base.m_pDevice.m_bRenderNormals)
		{
			GLVector normal = new GLVector();
			GLVector edge42 = new GLVector();
			GLVector edge12 = new GLVector();
			GLVector edge32 = new GLVector();
			edge42.Subtract(ref this.v4, ref this.v2);
			edge12.Subtract(ref this.v1, ref this.v2);
			edge32.Subtract(ref this.v3, ref this.v2);
			NativeMethods.glBegin(NativeMethods.GL_TRIANGLES);
			normal = edge42.CrossProduct(ref edge12);
			normal.Normalize();
			normal.RenderNormal();
			this.v1.RenderVertex();
			this.v2.RenderVertex();
			this.v4.RenderVertex();
			normal = edge32.CrossProduct(ref edge42);
			normal.Normalize();
			normal.RenderNormal();
			this.v4.RenderVertex();
			this.v2.RenderVertex();
			this.v3.RenderVertex();
			NativeMethods.glEnd();
		}
		else
		{
			// No normal is sent here, so the normal currently set in GL stays in effect; the
			// vertices go in the order v1, v2, v4, v3.
			NativeMethods.glBegin(5u);
			this.v1.RenderVertex();
			this.v2.RenderVertex();
			this.v4.RenderVertex();
			this.v3.RenderVertex();
			NativeMethods.glEnd();
		}
	}

	[EditorBrowsableAttribute(EditorBrowsableState.Never)]
	public override void RenderBorder()
	{
		// The first loop writes color without touching depth and the second writes only depth, so
		// the line does not hide itself. Color writes stay masked when this returns.
		if (base.m_pDevice.m_bRenderLinesOnTwoStages)
		{
			GLPrimitive.EnableLineColorPass();
			NativeMethods.glBegin(NativeMethods.GL_LINE_LOOP);
			this.v1.RenderVertex();
			this.v2.RenderVertex();
			this.v3.RenderVertex();
			this.v4.RenderVertex();
			NativeMethods.glEnd();
			GLPrimitive.EnableLineDepthPass();
		}
		NativeMethods.glBegin(NativeMethods.GL_LINE_LOOP);
		this.v1.RenderVertex();
		this.v2.RenderVertex();
		this.v3.RenderVertex();
		this.v4.RenderVertex();
		NativeMethods.glEnd();
	}

	[EditorBrowsableAttribute(EditorBrowsableState.Never)]
	public void FloorSpecialRender(float x2, float x3, float z2, float z3, float y2, float y1)
	{
		float fInnerX2 = x2 + 0.1f;
		float fInnerX3 = x3 - 0.1f;
		float fInnerZ2 = z2 + 0.1f;
		float fInnerZ3 = z3 - 0.1f;
		// The inner rectangle is inset 0.1 on every side and sits 0.18 lower, but never below y1.
		// For example, y2 1 and y1 0.9 put it at 0.9.
		float fInnerY = y2 - 0.18f;
		if (fInnerY < y1)
		{
			fInnerY = y1;
		}
		NativeMethods.glPolygonOffset(0.8f, 1f);
		// All five quads, the four sloped sides and the inner bottom, share this upward normal.
		NativeMethods.glNormal3f(0f, 1f, 0f);
		NativeMethods.glBegin(NativeMethods.GL_QUADS);
		NativeMethods.glVertex3f(x2, y2, z3);
		NativeMethods.glVertex3f(x3, y2, z3);
		NativeMethods.glVertex3f(fInnerX3, fInnerY, fInnerZ3);
		NativeMethods.glVertex3f(fInnerX2, fInnerY, fInnerZ3);
		NativeMethods.glVertex3f(x3, y2, z3);
		NativeMethods.glVertex3f(x3, y2, z2);
		NativeMethods.glVertex3f(fInnerX3, fInnerY, fInnerZ2);
		NativeMethods.glVertex3f(fInnerX3, fInnerY, fInnerZ3);
		NativeMethods.glVertex3f(x3, y2, z2);
		NativeMethods.glVertex3f(x2, y2, z2);
		NativeMethods.glVertex3f(fInnerX2, fInnerY, fInnerZ2);
		NativeMethods.glVertex3f(fInnerX3, fInnerY, fInnerZ2);
		NativeMethods.glVertex3f(x2, y2, z2);
		NativeMethods.glVertex3f(x2, y2, z3);
		NativeMethods.glVertex3f(fInnerX2, fInnerY, fInnerZ3);
		NativeMethods.glVertex3f(fInnerX2, fInnerY, fInnerZ2);
		NativeMethods.glVertex3f(fInnerX2, fInnerY, fInnerZ3);
		NativeMethods.glVertex3f(fInnerX3, fInnerY, fInnerZ3);
		NativeMethods.glVertex3f(fInnerX3, fInnerY, fInnerZ2);
		NativeMethods.glVertex3f(fInnerX2, fInnerY, fInnerZ2);
		NativeMethods.glEnd();
	}
}
