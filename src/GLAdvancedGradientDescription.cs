/*
 * Holds the settings for an advanced gradient texture: a background colour and an ordered list of
 * gradient points that the gradient creator paints in turn over that background. Every assignment
 * to BackgroundColor, and every call to OnChange, goes through UpdateFillEffect, which asks the
 * stored callback to release its texture so that it gets rebuilt. The predefined schemes set both
 * the colour and the points at once through the one-colour and two-colour helpers. Equality and
 * assignment work on the colour and then on each point by index. The rebinding methods reconnect
 * the callback and the points after a restore, because the callback field is not serialized.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Microsoft.VisualC;
using ArrayList = System.Collections.ArrayList;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.GLCore
{
	/// <summary>
	/// Serializable, but the callback field is marked NonSerialized, so a restored instance
	/// releases no texture until UpdateBackpointers supplies a callback again.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Serializable]
	public class GLAdvancedGradientDescription : System.ICloneable, Xceed.Chart.Utilities.IArrayListCallback, Xceed.Chart.Utilities.IRebindableParent, Xceed.Chart.Utilities.IRebindable
	{
		// Contains any information required for the creation of an 
		// advanced gradient texture.
		public System.Drawing.Color BackgroundColor
		{
			//Get the background Color
			get
			{
				return m_BackgroundColor;
			}
			//Set the background color
			set
			{
				// The texture is released on every assignment, even when the new colour equals the
				// old one.
				m_BackgroundColor = value;
				//Make sure the texture will be re-created
				UpdateFillEffect();
			}
		}

		//Initialisation
		public GLAdvancedGradientDescription(IAdvancedGradientCallback pCallback)
		{
			//Default background color
			BackgroundColor = System.Drawing.Color.Black;

			//Keep the reference to the GLDevice object
			m_pCallback = pCallback;

			//Create the array of gradient points
			Points = new Xceed.Chart.Utilities.RebindableArrayList( "", this.GetType(), this );

			//Make sure the texture will be re-created
			UpdateFillEffect();
		}
		#region Overloaded operators

		/// <summary>
		/// Reattaches this description after a restore or a move. It records the parent, asks that
		/// parent for its IAdvancedGradientCallback view to use as the release callback, and then
		/// passes this object down so that each point in Points rebinds to it.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public virtual void UpdateBackpointers (Xceed.Chart.Utilities.IRebindableParent parent)
		{
			m_Parent = parent;

			// The cast throws if ConvertTo returns an object that does not implement
			// IAdvancedGradientCallback. A null result leaves the description without a callback,
			// so later changes release nothing.
			m_pCallback = (IAdvancedGradientCallback)parent.ConvertTo(typeof(IAdvancedGradientCallback));

			Points.UpdateBackpointers(this);
		}

		/// <summary>
		/// Drops the callback and the points' back references but keeps m_Parent. Changes made
		/// afterwards release no texture until UpdateBackpointers runs again.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public virtual void ClearBackpointers()
		{
			m_pCallback = null;
			Points.ClearBackpointers();
		}

		/// <summary>
		/// Empty because the only non-serialized field, the callback, is restored by
		/// UpdateBackpointers.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public virtual void CreateNonSerializedObjects()
		{
		}
	
		/// <summary>
		/// Returns whatever SetParent or UpdateBackpointers last stored; ClearBackpointers does not
		/// reset it.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public virtual Xceed.Chart.Utilities.IRebindableParent GetParent()
		{
			return this.m_Parent;
		}

		/// <summary>
		/// Stores the parent only. Unlike UpdateBackpointers, it leaves the callback and the points
		/// untouched.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public virtual void SetParent( Xceed.Chart.Utilities.IRebindableParent parent )
		{
			m_Parent = parent;
		}

		/// <summary>
		/// Routes to UpdateFillEffect, so the texture is released just as when BackgroundColor is
		/// set.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public virtual void OnChange()
		{
			//Make sure the texture will be re-created
			this.UpdateFillEffect();
		}

		/// <summary>
		/// True only for this exact runtime type. A base type or an implemented interface gives
		/// false, even though ConvertTo would hand back this object for it.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public virtual bool CanConvertTo( System.Type parentType )
		{
			return this.GetType() == parentType;
		}

		//---------------------------------------------------------------------
		//   Implementing the ICloneable interface
		//---------------------------------------------------------------------
		public virtual object Clone()
		{
			// The clone is built with a null callback, so filling it releases no texture. It also
			// has no parent until UpdateBackpointers is called on it.
			GLAdvancedGradientDescription oClone = new GLAdvancedGradientDescription(null);
			// op_Assign gives the clone its own new point objects, so editing the clone's points
			// leaves this description unchanged.
			op_Assign(oClone, this);
			return oClone;
		}
			
		/// <summary>
		/// Returns this object for any requested type, without checking parentType against
		/// CanConvertTo.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public virtual object ConvertTo( System.Type parentType )
		{
			return this;
		}

		//---------------------------------------------------------------------
		//   operator ==
		//---------------------------------------------------------------------
		public static bool op_Equality(GLAdvancedGradientDescription rOp1, GLAdvancedGradientDescription rOp2)
		{
			// Nulls are handled first: two nulls compare equal, and a null against an instance
			// compares unequal. The casts to object keep these tests as plain reference checks.
			if((object)rOp2 == null)
			{
				if((object)rOp1 == null)
				{
					return true;
				}
				return false;
			}

			if((object)rOp1 == null)
			{
				return false;
			}

			// Uses Color's == operator, which also compares named-colour state. For example,
			// Color.Black and Color.FromArgb(0,0,0) count as different backgrounds here.
			if(rOp1.BackgroundColor != rOp2.BackgroundColor)
				return false;

			// The counts are checked first so that the loop below can index both lists with the
			// same index.
			if(rOp1.Points.Count != rOp2.Points.Count)
				return false;

			// Points are compared pairwise by position, so the same points in a different order
			// are unequal. Order also affects the image, because later points are painted over
			// earlier ones.
			for(int i = 0; i < rOp1.Points.Count; ++i)
				if(!GLAdvancedGradientPoint.op_Equality(rOp1.Points[i] as GLAdvancedGradientPoint, rOp2.Points[i] as GLAdvancedGradientPoint))
					return false;
			return true;
		}
				
		//---------------------------------------------------------------------
		//   operator =
		//---------------------------------------------------------------------
		public static GLAdvancedGradientDescription op_Assign(GLAdvancedGradientDescription rOp1, GLAdvancedGradientDescription rOp2)
		{
			// This sets the property, not the field, so rOp1's texture is released through its
			// callback when it has one.
			rOp1.BackgroundColor = rOp2.BackgroundColor;

			// rOp1 gets fresh point objects rather than references to rOp2's, so the two
			// descriptions can be edited independently afterwards.
			rOp1.Points.Clear();
			for(int i = 0; i < rOp2.Points.Count; ++i)
			{
				// Each new point is added first and then filled in through index i. That index
				// lines up with rOp2's because the list was just cleared.
				rOp1.Points.Add(new GLAdvancedGradientPoint());
				GLAdvancedGradientPoint.op_Assign(rOp1.Points[i] as GLAdvancedGradientPoint, rOp2.Points[i] as GLAdvancedGradientPoint);

			}
			// Returning rOp1 lets the call be used like an assignment expression.
			return rOp1;
		}

		#endregion // Overloaded operators
		
		//Set the style of the gradient using a pedefined advanced gradient
		public void SetPredefindedAdvancedGradient(AdvancedGradientScheme nScheme, int nVariant)
		{
			// In the one-colour schemes, the first argument to CreateOneColorBasedGradient becomes
			// the background and the second the spot colour. So WhiteOnRed paints a white spot on
			// red, while Red paints a red spot on black.
			System.Drawing.Color rgbDefaultColor1;
			System.Drawing.Color rgbDefaultColor2;
			System.Drawing.Color rgbBackground;

			// A scheme with no case here changes nothing, and the background and points keep their
			// current values. nVariant is passed through unchecked; a variant that the helper has
			// no case for leaves Points empty, so only the background is drawn.
			switch(nScheme)
			{
				case AdvancedGradientScheme.WhiteOnBlack:
					rgbDefaultColor2 = System.Drawing.Color.FromArgb(255,255,255);		//White
					rgbBackground = System.Drawing.Color.Black;
		
					this.CreateOneColorBasedGradient(ref rgbBackground,ref rgbDefaultColor2,nVariant);
					break;
				case AdvancedGradientScheme.WhiteOnRed:
					rgbDefaultColor1 = System.Drawing.Color.FromArgb(255,0,0);			//Red
					rgbDefaultColor2 = System.Drawing.Color.FromArgb(255,255,255);		//White
					
					this.CreateOneColorBasedGradient(ref rgbDefaultColor1,ref rgbDefaultColor2,nVariant);
					break;
				case AdvancedGradientScheme.WhiteOnGreen:
					rgbDefaultColor1 = System.Drawing.Color.FromArgb(0,255,0);			//Green
					rgbDefaultColor2 = System.Drawing.Color.FromArgb(255,255,255);		//White
					
					this.CreateOneColorBasedGradient(ref rgbDefaultColor1,ref rgbDefaultColor2,nVariant);
					break;
				case AdvancedGradientScheme.WhiteOnBlue:
					rgbDefaultColor1 = System.Drawing.Color.FromArgb(0,0,255);			//Blue
					rgbDefaultColor2 = System.Drawing.Color.FromArgb(255,255,255);		//White

					this.CreateOneColorBasedGradient(ref rgbDefaultColor1,ref rgbDefaultColor2,nVariant);
					break;
				case AdvancedGradientScheme.Red:
					rgbDefaultColor1 = System.Drawing.Color.FromArgb(255,0,0);			//Red
					rgbDefaultColor2 = System.Drawing.Color.Black;
					
					// Red, Green, Blue and Sunset pass the black local first, which makes black
					// the background and the named colour the spot.
					this.CreateOneColorBasedGradient(ref rgbDefaultColor2,ref rgbDefaultColor1,nVariant);
					break;
				case AdvancedGradientScheme.Green:
					rgbDefaultColor1 = System.Drawing.Color.FromArgb(0,255,0);			//Green
					rgbDefaultColor2 = System.Drawing.Color.Black;
					
					this.CreateOneColorBasedGradient(ref rgbDefaultColor2,ref rgbDefaultColor1,nVariant);
					break;
				case AdvancedGradientScheme.Blue:
					rgbDefaultColor1 = System.Drawing.Color.FromArgb(0,0,255);			//Blue
					rgbDefaultColor2 = System.Drawing.Color.Black;
					
					this.CreateOneColorBasedGradient(ref rgbDefaultColor2,ref rgbDefaultColor1,nVariant);
					break;
				case AdvancedGradientScheme.Sunset:
					rgbDefaultColor1 = System.Drawing.Color.FromArgb(255,128,64);		//Orange
					rgbDefaultColor2 = System.Drawing.Color.Black;
					
					this.CreateOneColorBasedGradient(ref rgbDefaultColor2,ref rgbDefaultColor1,nVariant);
					break;
				case AdvancedGradientScheme.NightFall1:
					{
						// In the two-colour schemes each "b" colour is a copy of its "a" colour.
						// The call passes the "2" colour as Color1 and the "1" colour as Color2,
						// so here blue becomes Color1 and magenta Color2.
						System.Drawing.Color rgbDefaultColor1a = System.Drawing.Color.FromArgb(255,0,255);		//Magenta
						System.Drawing.Color rgbDefaultColor1b = rgbDefaultColor1a;
						System.Drawing.Color rgbDefaultColor2a = System.Drawing.Color.FromArgb(0,0,255);			//Blue
						System.Drawing.Color rgbDefaultColor2b = rgbDefaultColor2a;
						rgbBackground = System.Drawing.Color.Black;

						// The background goes in by ref and the two colours by value. The helper
						// sets BackgroundColor and rebuilds Points from scratch.
						this.CreateTwoColorBasedGradient(ref rgbBackground,rgbDefaultColor2b,rgbDefaultColor1b,nVariant);
						break;
					}
				case AdvancedGradientScheme.NightFall2:
					{
						// NightFall2 is NightFall1 with its two colours swapped over the same
						// black background. The pairs below follow the same pattern: Ocean1/2,
						// Ocean3/4, CalmWater, Desert, Fire, Fog and Mahogany.
						System.Drawing.Color rgbDefaultColor1a = System.Drawing.Color.FromArgb(0,0,255);			//Blue
						System.Drawing.Color rgbDefaultColor1b = rgbDefaultColor1a;
						System.Drawing.Color rgbDefaultColor2a = System.Drawing.Color.FromArgb(255,0,255);		//Magenta
						System.Drawing.Color rgbDefaultColor2b = rgbDefaultColor2a;
						rgbBackground = System.Drawing.Color.Black;

						this.CreateTwoColorBasedGradient(ref rgbBackground,rgbDefaultColor2b,rgbDefaultColor1b,nVariant);
						break;
					}
				case AdvancedGradientScheme.Ocean1:
					{
						System.Drawing.Color rgbDefaultColor1a = System.Drawing.Color.FromArgb(128,255,128);	//Pastel green
						System.Drawing.Color rgbDefaultColor1b = rgbDefaultColor1a;
						System.Drawing.Color rgbDefaultColor2a = System.Drawing.Color.FromArgb(140,198,255);		//Pastel blue
						System.Drawing.Color rgbDefaultColor2b = rgbDefaultColor2a;
						rgbBackground = System.Drawing.Color.FromArgb(0,128,255);

						this.CreateTwoColorBasedGradient(ref rgbBackground,rgbDefaultColor2b,rgbDefaultColor1b,nVariant);
						break;
					}
				case AdvancedGradientScheme.Ocean2:
					{
						System.Drawing.Color rgbDefaultColor1a = System.Drawing.Color.FromArgb(140,198,255);		//Pastel blue
						System.Drawing.Color rgbDefaultColor1b = rgbDefaultColor1a;
						System.Drawing.Color rgbDefaultColor2a = System.Drawing.Color.FromArgb(128,255,128);		//Pastel green
						System.Drawing.Color rgbDefaultColor2b = rgbDefaultColor2a;
						rgbBackground = System.Drawing.Color.FromArgb(0,128,255);

						this.CreateTwoColorBasedGradient(ref rgbBackground,rgbDefaultColor2b,rgbDefaultColor1b,nVariant);
						break;
					}
				case AdvancedGradientScheme.Ocean3:
					{
						System.Drawing.Color rgbDefaultColor1a = System.Drawing.Color.FromArgb(140,198,255);		//Pastel blue
						System.Drawing.Color rgbDefaultColor1b = rgbDefaultColor1a;
						System.Drawing.Color rgbDefaultColor2a = System.Drawing.Color.FromArgb(128,255,128);		//Pastel green
						System.Drawing.Color rgbDefaultColor2b = rgbDefaultColor2a;
						// Ocean3 and Ocean4 use the same two pastel colours as Ocean1 and Ocean2,
						// but over an opaque pure blue background instead of (0,128,255).
						rgbBackground = System.Drawing.Color.FromArgb(0,0,255);

						this.CreateTwoColorBasedGradient(ref rgbBackground,rgbDefaultColor2b,rgbDefaultColor1b,nVariant);
						break;
					}
				case AdvancedGradientScheme.Ocean4:
					{
						System.Drawing.Color rgbDefaultColor1a = System.Drawing.Color.FromArgb(128,255,128);	//Pastel green
						System.Drawing.Color rgbDefaultColor1b = rgbDefaultColor1a;
						System.Drawing.Color rgbDefaultColor2a = System.Drawing.Color.FromArgb(140,198,255);		//Pastel blue
						System.Drawing.Color rgbDefaultColor2b = rgbDefaultColor2a;
						rgbBackground = System.Drawing.Color.FromArgb(0,0,255);

						this.CreateTwoColorBasedGradient(ref rgbBackground,rgbDefaultColor2b,rgbDefaultColor1b,nVariant);
						break;
					}
				case AdvancedGradientScheme.CalmWater1:
					{
						System.Drawing.Color rgbDefaultColor1a = System.Drawing.Color.FromArgb(255,0,255);		//Magenta
						System.Drawing.Color rgbDefaultColor1b = rgbDefaultColor1a;
						System.Drawing.Color rgbDefaultColor2a = System.Drawing.Color.FromArgb(128,128,255);		//Pastel blue
						System.Drawing.Color rgbDefaultColor2b = rgbDefaultColor2a;
						rgbBackground = System.Drawing.Color.FromArgb(0,255,255);

						this.CreateTwoColorBasedGradient(ref rgbBackground,rgbDefaultColor2b,rgbDefaultColor1b,nVariant);
						break;
					}
				case AdvancedGradientScheme.CalmWater2:
					{
						System.Drawing.Color rgbDefaultColor1a = System.Drawing.Color.FromArgb(128,128,255);	//Pastel blue
						System.Drawing.Color rgbDefaultColor1b = rgbDefaultColor1a;
						System.Drawing.Color rgbDefaultColor2a = System.Drawing.Color.FromArgb(255,0,255);		//Magenta
						System.Drawing.Color rgbDefaultColor2b = rgbDefaultColor2a;
						rgbBackground = System.Drawing.Color.FromArgb(0,255,255);

						this.CreateTwoColorBasedGradient(ref rgbBackground,rgbDefaultColor2b,rgbDefaultColor1b,nVariant);
						break;
					}
				case AdvancedGradientScheme.Desert1:
					{
						System.Drawing.Color rgbDefaultColor1a = System.Drawing.Color.FromArgb(255,255,0);		//Yellow
						System.Drawing.Color rgbDefaultColor1b = rgbDefaultColor1a;
						System.Drawing.Color rgbDefaultColor2a = System.Drawing.Color.FromArgb(255,0,0);			//Red
						System.Drawing.Color rgbDefaultColor2b = rgbDefaultColor2a;
						// The Desert pair uses the same yellow and red as the Fire pair and
						// differs only in its white background.
						rgbBackground = System.Drawing.Color.FromArgb(255,255,255);

						this.CreateTwoColorBasedGradient(ref rgbBackground,rgbDefaultColor2b,rgbDefaultColor1b,nVariant);
						break;
					}
				case AdvancedGradientScheme.Desert2:
					{
						System.Drawing.Color rgbDefaultColor1a = System.Drawing.Color.FromArgb(255,0,0);			//Red
						System.Drawing.Color rgbDefaultColor1b = rgbDefaultColor1a;
						System.Drawing.Color rgbDefaultColor2a = System.Drawing.Color.FromArgb(255,255,0);		//Yellow
						System.Drawing.Color rgbDefaultColor2b = rgbDefaultColor2a;
						rgbBackground = System.Drawing.Color.FromArgb(255,255,255);

						this.CreateTwoColorBasedGradient(ref rgbBackground,rgbDefaultColor2b,rgbDefaultColor1b,nVariant);
						break;
					}
				case AdvancedGradientScheme.Fire1:
					{
						System.Drawing.Color rgbDefaultColor1a = System.Drawing.Color.FromArgb(255,255,0);		//Yellow
						System.Drawing.Color rgbDefaultColor1b = rgbDefaultColor1a;
						System.Drawing.Color rgbDefaultColor2a = System.Drawing.Color.FromArgb(255,0,0);			//Red
						System.Drawing.Color rgbDefaultColor2b = rgbDefaultColor2a;
						// FromArgb(0,0,0) draws the same as Color.Black, but op_Equality treats it
						// as a different colour from the Color.Black used by the NightFall
						// schemes.
						rgbBackground = System.Drawing.Color.FromArgb(0,0,0);

						this.CreateTwoColorBasedGradient(ref rgbBackground,rgbDefaultColor2b,rgbDefaultColor1b,nVariant);
						break;
					}
				case AdvancedGradientScheme.Fire2:
					{
						System.Drawing.Color rgbDefaultColor1a = System.Drawing.Color.FromArgb(255,0,0);			//Red
						System.Drawing.Color rgbDefaultColor1b = rgbDefaultColor1a;
						System.Drawing.Color rgbDefaultColor2a = System.Drawing.Color.FromArgb(255,255,0);		//Yellow
						System.Drawing.Color rgbDefaultColor2b = rgbDefaultColor2a;
						rgbBackground = System.Drawing.Color.FromArgb(0,0,0);

						this.CreateTwoColorBasedGradient(ref rgbBackground,rgbDefaultColor2b,rgbDefaultColor1b,nVariant);
						break;
					}
				case AdvancedGradientScheme.Fog1:
					{
						System.Drawing.Color rgbDefaultColor1a = System.Drawing.Color.FromArgb(82,163,163);		//Pastel blue
						System.Drawing.Color rgbDefaultColor1b = rgbDefaultColor1a;
						System.Drawing.Color rgbDefaultColor2a = System.Drawing.Color.FromArgb(206,206,0);		//Pastel yellow
						System.Drawing.Color rgbDefaultColor2b = rgbDefaultColor2a;
						rgbBackground = System.Drawing.Color.FromArgb(0,155,230);

						this.CreateTwoColorBasedGradient(ref rgbBackground,rgbDefaultColor2b,rgbDefaultColor1b,nVariant);
						break;
					}
				case AdvancedGradientScheme.Fog2:
					{
						System.Drawing.Color rgbDefaultColor1a = System.Drawing.Color.FromArgb(206,206,0);		//Pastel yellow
						System.Drawing.Color rgbDefaultColor1b = rgbDefaultColor1a;
						System.Drawing.Color rgbDefaultColor2a = System.Drawing.Color.FromArgb(82,163,163);		//Pastel blue
						System.Drawing.Color rgbDefaultColor2b = rgbDefaultColor2a;
						rgbBackground = System.Drawing.Color.FromArgb(0,155,230);

						this.CreateTwoColorBasedGradient(ref rgbBackground,rgbDefaultColor2b,rgbDefaultColor1b,nVariant);
						break;
					}
				case AdvancedGradientScheme.Mahogany1:
					{
						System.Drawing.Color rgbDefaultColor1a = System.Drawing.Color.FromArgb(171,88,88);		//Pastel red
						System.Drawing.Color rgbDefaultColor1b = rgbDefaultColor1a;
						System.Drawing.Color rgbDefaultColor2a = System.Drawing.Color.FromArgb(244,172,180);		//Pastel red
						System.Drawing.Color rgbDefaultColor2b = rgbDefaultColor2a;
						rgbBackground = System.Drawing.Color.FromArgb(0,0,0);

						this.CreateTwoColorBasedGradient(ref rgbBackground,rgbDefaultColor2b,rgbDefaultColor1b,nVariant);
						break;
					}
				case AdvancedGradientScheme.Mahogany2:
					{
						System.Drawing.Color rgbDefaultColor1a = System.Drawing.Color.FromArgb(244,172,180);		//Pastel red
						System.Drawing.Color rgbDefaultColor1b = rgbDefaultColor1a;
						System.Drawing.Color rgbDefaultColor2a = System.Drawing.Color.FromArgb(171,88,88);		//Pastel red
						System.Drawing.Color rgbDefaultColor2b = rgbDefaultColor2a;
						rgbBackground = System.Drawing.Color.FromArgb(0,0,0);

						this.CreateTwoColorBasedGradient(ref rgbBackground,rgbDefaultColor2b,rgbDefaultColor1b,nVariant);
						break;
					}
			}
		}

		//Update text texture
		internal void UpdateFillEffect()
		{
			// With no callback the call does nothing. This is the case during the first
			// BackgroundColor assignment in the constructor, in a Clone, after ClearBackpointers
			// and after deserialization.
			if(m_pCallback != null)
				m_pCallback.OnReleaseAdvancedGradientTexture();
		}


		//Create a two color gradient
		protected void  CreateTwoColorBasedGradient(ref System.Drawing.Color Background,System.Drawing.Color Color1,System.Drawing.Color Color2,int nVariant)
		{
			// Replaces the background and every point with two colours placed according to
			// nVariant. The variant numbers do not mean the same corners as in the one-colour
			// helper; for example, variant 1 here puts Color1 at (0,100), while the one-colour
			// helper puts its spot at (100,0).
			System.Drawing.Color rgbNewColor;

			BackgroundColor = Background;
			Points.Clear();
			// Variants outside 0 to 14 leave Points empty after the Clear above.
			switch(nVariant)		//Ignore any other gradient style, since when two colors we reserve CIRCULAR
			{
				case 0:
					//the spot is top left
					rgbNewColor = Color1;
					// With the 256-pixel texture made by GLAdvancedGradientTexture, Size 100 gives
					// a radius of 256. A circle centred on a corner therefore fades out exactly at
					// the two neighbouring corners.
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,0,0,0,100,PointShape.Circle));
					rgbNewColor = Color2;
					// Color2 is added second, so where the two circles overlap it is painted over
					// Color1.
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,100,0,0,100,PointShape.Circle));
					break;
				case 1:
					//the spot is bottom left
					rgbNewColor = Color1;
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,0,100,0,100,PointShape.Circle));
					rgbNewColor = Color2;
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,100,100,0,100,PointShape.Circle));
					break;
				case 2:
					//the spot is top right
					rgbNewColor = Color1;
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,100,0,0,100,PointShape.Circle));
					rgbNewColor = Color2;
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,100,100,0,100,PointShape.Circle));
					break;
				case 3:
					//the spot is bottom right
					rgbNewColor = Color1;
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,0,100,0,100,PointShape.Circle));
					rgbNewColor = Color2;
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,0,0,0,100,PointShape.Circle));
					break;
				case 4:
					//the spot is middle center
					rgbNewColor = Color1;
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,100,100,0,100,PointShape.Circle));
					rgbNewColor = Color2;
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,0,0,0,100,PointShape.Circle));
					break;
				case 5:
					//the spot is middle center and rectangular
					rgbNewColor = Color1;
					// With Size 100, each square's half-width equals the whole side. Centred at
					// 25% and 75% across, both squares cover the entire texture, and Color2's fade
					// lies over Color1's.
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,25,50,0,100,PointShape.Rectangle));
					rgbNewColor = Color2;
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,75,50,0,100,PointShape.Rectangle));
					break;
				case 6:
					//the spot is a combination of 
					rgbNewColor = Color2;
					// Color2 goes on the top-right and bottom-left corners first, then Color1 on
					// the other two, so Color1 ends up on top where they overlap. The 45 degree
					// turn leaves a circle unchanged.
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,100,0,45,100,PointShape.Circle));
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,0,100,45,100,PointShape.Circle));
					rgbNewColor = Color1;
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,100,100,45,100,PointShape.Circle));
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,0,0,45,100,PointShape.Circle));
					break;
				case 7:
					// Line: Vertical
					rgbNewColor = Color1;
					// At angle 0 each band is vertical and centred at x = 50%. On 256 pixels, Size
					// 60 gives a half-width of 153.6, so the band is 307.2 wide. Color2's wider
					// band (Size 80) is drawn over it.
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,50,25,0,60,PointShape.Line));
					rgbNewColor = Color2;
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,50,50,0,80,PointShape.Line));
					break;
				case 8:
					// Line: Right Up diagonal
					rgbNewColor = Color1;
					// Turned 45 degrees, the two Y values of 25 and 50 place the two bands on
					// different diagonal centre lines.
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,50,25,45,60,PointShape.Line));
					rgbNewColor = Color2;
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,50,50,45,80,PointShape.Line));
					break;
				case 9:
					// Line: Horizontal
					rgbNewColor = Color1;
					// At 90 degrees the bands run horizontally, centred at 25% and 50% of the
					// height.
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,50,25,90,60,PointShape.Line));
					rgbNewColor = Color2;
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,50,50,90,80,PointShape.Line));
					break;
				case 10:
					// Line: Right Down diagonal
					rgbNewColor = Color1;
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,50,25,135,60,PointShape.Line));
					rgbNewColor = Color2;
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,50,50,135,80,PointShape.Line));
					break;
				case 11:
					//// "hand" gradient variant ////
					// Line: Vertical
					rgbNewColor = Color1;
					// The second band is centred on the left edge at x = 0, so half of its width
					// falls outside the bitmap.
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,50,0,0,60,PointShape.Line));
					rgbNewColor = Color2;
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,0,50,0,80,PointShape.Line));
					break;
				case 12:
					// Line: Vertical
					rgbNewColor = Color1;
					// Here the second vertical band is centred on the right edge at x = 100%.
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,50,100,0,60,PointShape.Line));
					rgbNewColor = Color2;
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,100,50,0,80,PointShape.Line));
					break;
				case 13:
					// Line: Horizontal
					rgbNewColor = Color1;
					// Both bands are horizontal; the second is centred on the top edge at y = 0.
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,0,50,90,60,PointShape.Line));
					rgbNewColor = Color2;
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,50,0,90,80,PointShape.Line));
					break;
				case 14:
					// Line: Horizontal
					rgbNewColor = Color1;
					// Both bands are horizontal; the second is centred on the bottom edge at y =
					// 100%.
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,100,50,90,60,PointShape.Line));
					rgbNewColor = Color2;
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,50,100,90,80,PointShape.Line));
					break;
			}
		}

		//Create a one color gradient
		protected void  CreateOneColorBasedGradient(ref System.Drawing.Color Background,ref System.Drawing.Color rgbColor,int nVariant)
		{
			// Replaces the background and every point with one colour that fades to transparent
			// over the background, placed according to nVariant. Variants outside 0 to 14 leave
			// Points empty.
			System.Drawing.Color rgbNewColor;
			
			BackgroundColor = Background;

			Points.Clear();
			switch(nVariant)
			{
				case 0:
					//the spot is top left
					rgbNewColor = rgbColor;
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,0,0,0,100,PointShape.Circle));
					break;
				case 1:
					//the spot is top right
					rgbNewColor = rgbColor;
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,100,0,0,100,PointShape.Circle));
					break;
				case 2:
					//the spot is bottom left
					rgbNewColor = rgbColor;
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,0,100,0,100,PointShape.Circle));
					break;
				case 3:
					//the spot is bottom right
					rgbNewColor = rgbColor;
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,100,100,0,100,PointShape.Circle));
					break;
				case 4:
					//the spot is in the middle but circular
					rgbNewColor = rgbColor;
					// The centre circle's radius equals the side, while a corner lies about 0.71
					// of the side from the centre, so the colour has not fully faded out even at
					// the corners.
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,50,50,0,100,PointShape.Circle));
					break;
				case 5:
					//the spot is in the middle and rectangular
					rgbNewColor = rgbColor;
					// The square's half-width equals the side, so its edge lies half a side beyond
					// each border. The texture shows only the inner part of the fade.
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,50,50,0,100,PointShape.Rectangle));
					break;
				case 6:
					//the spot is a combination :)
					rgbNewColor = rgbColor;
					// Four same-colour squares, turned 45 degrees, sit on the four corners; each
					// later square is painted over the earlier ones where they overlap.
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,0,0,45,100,PointShape.Rectangle));
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,100,0,45,100,PointShape.Rectangle));
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,0,100,45,100,PointShape.Rectangle));
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,100,100,45,100,PointShape.Rectangle));
					break;
				case 7:
					// Line: Horizontal
					rgbNewColor = rgbColor;
					// Angle 0 gives a vertical band through the centre. With Size 100 on 256
					// pixels the half-width is 256, so the band runs from x = -128 to 384 and
					// reaches transparent only outside the bitmap.
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,50,50,0,100,PointShape.Line));
					break;
				case 8:
					// Line: Right Up diagonal
					rgbNewColor = rgbColor;
					// The same band turned 45 degrees about the centre of the bitmap.
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,50,50,45,100,PointShape.Line));
					break;
				case 9:
					// Line: Vertical
					rgbNewColor = rgbColor;
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,50,50,90,100,PointShape.Line));
					break;
				case 10:
					// Line: Right Down diagonal.
					rgbNewColor = rgbColor;
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,50,50,135,100,PointShape.Line));
					break;
				case 11:
					// Line: Vertical. gradient goes Left->Right
					rgbNewColor = rgbColor;
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,50,0,0,100,PointShape.Line));
					break;
				case 12:
					// Line: Vertical. gradient goes Right->Left
					rgbNewColor = rgbColor;
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,50,100,0,100,PointShape.Line));
					break;
				case 13:
					//Line: Horizontal. gradient goes Up->Down
					rgbNewColor = rgbColor;
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,0,50,90,100,PointShape.Line));
					break;
				case 14:
					//Line: Horizontal. gradient goes Down->Up
					rgbNewColor = rgbColor;
					Points.Add(new GLAdvancedGradientPoint(rgbNewColor,100,50,90,100,PointShape.Line));
					break;
			}
		}

		/// <summary>
		/// Draw order is index order. Each element is read back as a GLAdvancedGradientPoint
		/// through an as-cast.
		/// </summary>
		public Xceed.Chart.Utilities.RebindableArrayList Points;
		/// <summary>
		/// Set by SetParent and UpdateBackpointers and returned by GetParent. Neither op_Assign nor
		/// Clone copies it.
		/// </summary>
		public Xceed.Chart.Utilities.IRebindableParent m_Parent;
		/// <summary>
		/// Backing field for BackgroundColor; writing it directly skips the texture release.
		/// </summary>
		protected System.Drawing.Color m_BackgroundColor;

		/// <summary>
		/// Restored only through UpdateBackpointers; while it is null, UpdateFillEffect does
		/// nothing.
		/// </summary>
		[NonSerialized]
		protected IAdvancedGradientCallback m_pCallback;
	}
}
