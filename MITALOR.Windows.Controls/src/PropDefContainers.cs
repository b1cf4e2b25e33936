/*
 * Defines Eyeshot entity types and point comparers. NamedLinearDim is a linear dimension carrying
 * a name and a min/max pair, and PropLabel is a leader-and-text label carrying a name; both keep
 * the serialization constructor so they can be restored from a stream. The two comparers order 2D
 * points by X then Y, or by Y then X, treating coordinates that differ by less than 0.0001 as
 * equal.
 */
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Geometry;
using devDept.Graphics;
using MITALOR.Extended;
using MITALOR.ViewModel;
using MITALOR.ViewModel.Resources;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;

namespace MITALOR.Windows.Controls
{
	/// <summary>
	/// Represents an linear dimension
	/// </summary>
	[Serializable()]
	public class NamedLinearDim : LinearDim
	{
		string nameprop = "";
		double minval = 0;        // Minimal value
		/// <summary>
		/// The defaults put MaxVal (-1) below MinVal (0); nothing in this class checks their order.
		/// </summary>
		double maxval = -1;       // maximal value

		// Switch to any LineDim constructor
		protected NamedLinearDim(LinearDim another) : base(another) { }

		/// <summary>
		/// Constructor for serialization
		/// </summary>
		public NamedLinearDim(SerializationInfo info, StreamingContext context)
			: base(info, context) { }

		//
		// Summary:
		//      Constructs a linear dimension on a given plane.
		// Parameters:
		//   sketchPlane:
		//      Plane on which the dimension is drawn.
		//
		//   extLine1:
		//      The first measured point.
		//
		//   extLine2:
		//      The second measured point.
		//
		//   dimLinePos:
		//      The dimension position.
		//
		//   textHeight:
		//      Text height.
		public NamedLinearDim(Plane sketchPlane, Point2D extLine1, Point2D extLine2, Point2D dimLinePos, double textHeight)
			: base(sketchPlane, extLine1, extLine2, dimLinePos, textHeight)
		{ }
		/// <summary>
		/// Same as the 2D constructor, but takes 3D points on dimPlane.
		/// </summary>
		public NamedLinearDim(Plane dimPlane, Point3D extLine1, Point3D extLine2, Point3D dimLinePos, double textHeight)
			: base(dimPlane, extLine1, extLine2, dimLinePos, textHeight)
		{ }
		public string NameProp
		{
			get
			{
				return nameprop;
			}
			set
			{
				nameprop = value;
			}
		}
		public double MinVal
		{
			get
			{
				return minval;
			}
			set
			{
				minval = value;
			}
		}
		public double MaxVal
		{
			get
			{
				return maxval;
			}
			set
			{
				maxval = value;
			}
		}
	}
	[Serializable()]
	public class PropLabel : LeaderAndText
	{
		/// <summary>
		/// Only this name is added to the base label; it defaults to empty.
		/// </summary>
		string nameprop = "";
		public PropLabel(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		public PropLabel(Point3D p, string text, Font textFont,Color textColor, Vector2D offset)
			:base(p,text,textFont,textColor,offset) 
		{ 
		}
		public string NameProp
		{
			get
			{
				return nameprop;
			}
			set
			{
				nameprop = value;
			}
		}

	}

	public class Point2DCompareXY : IComparer<Point2D>
	{
		/// <summary>
		/// Example: (1.00005, 5) against (1, 3) has X within eps, so Y decides and the result is 1.
		/// </summary>
		public int Compare(Point2D A,Point2D B)
		{
			double eps=0.0001;
			if (A == B)
				return 0;
			else
				if (Math.Abs(A.X - B.X) < eps)
				{
					if (Math.Abs(A.Y - B.Y) < eps)
						return 0;
					else
					{
						if (A.Y > B.Y) return 1;
						return -1;
					}
				}
				else
				{
					if(A.X > B.X) return 1;
					return -1;
				}
		}
	}

	public class Point2DCompareYX : IComparer<Point2D>
	{
		/// <summary>
		/// Mirror of Point2DCompareXY with Y as the primary key; for example (3, 2) sorts before
		/// (1, 2.5).
		/// </summary>
		public int Compare(Point2D A, Point2D B)
		{
			double eps = 0.0001;
			if (A == B)
				return 0;
			else
				if (Math.Abs(A.Y - B.Y) < eps)
				{
					if (Math.Abs(A.X - B.X) < eps)
						return 0;
					else
					{
						if (A.X > B.X) return 1;
						return -1;
					}
				}
				else
				{
					if (A.Y > B.Y) return 1;
					return -1;
				}
		}
	}

}
