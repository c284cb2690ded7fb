/*
 * Holds geometric primitives read from a text map format: points, two-node lines, polylines and
 * regions. Each Parse method splits a clause such as "Point", "Line", "Pline" or "Region" into
 * tokens and builds an object with coordinates, a cached bounding box and pen, brush or symbol
 * styles. ToString writes a similar clause back out. Draw converts coordinates to pixels through
 * MapTrans and paints onto a Bitmap, and DoSelect hit-tests a click position. Polylines and
 * regions are lists of MIFSection, each a list of MIFNode, and they pass selection and style
 * changes down to those sections; MIFEmpty is an entry that draws nothing and is never hit.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using MyUtils;

namespace MIF.Primitives
{
    ///////////////////////////////////////////////////////////////////////////
    //////     MIFPoint
    ///////////////////////////////////////////////////////////////////////////
    public class MIFPoint : BaseObject
    {

        public double X
        {
            get
            {
                return mX;
            }
        }

        public double Y
        {
            get
            {
                return mY;
            }
        }

        /// <summary>
        /// Builds a new MIFSymbol from the given symbol's shape, color and size rather than keeping
        /// the caller's instance, so later edits to one do not reach the other. A null symbol gives
        /// a default MIFSymbol. The bounding box collapses to the single point.
        /// </summary>
        public MIFPoint(double aX, double aY, MIFSymbol aSymbol)
        {
            mX = aX;
            mY = aY;
            if (aSymbol == null)
                mSymbol = new MIFSymbol();
            else
                mSymbol = new MIFSymbol(aSymbol.Shape, aSymbol.Color, aSymbol.Size);
            mMinX = mMaxX = mX;
            mMinY = mMaxY = mY;
        }

        /// <summary>
        /// Accepts "Point x y" or "Point x y Symbol (a,b,c)". The symbol form is recognised only
        /// when the split gives exactly seven tokens with "Symbol" in the fourth place. Any other
        /// token count falls back to the plain form and reads only tokens 1 and 2. Every failure is
        /// rethrown as one ApplicationException carrying the input text, including the keyword
        /// mismatch raised inside the try.
        /// </summary>
        public static MIFPoint Parse(string aString)
        {
            try
            {
                MIFPoint pt = null;                                  // Ponter of Point
                string[] strArray = Strings.Split(aString, new char[] { ' ', '\t', ',', '(', ')', '\n', '\r' });
                // The third argument makes the keyword test case-insensitive, so "point" and
                // "POINT" are accepted.
                if (string.Compare(strArray[0], "Point", true) != 0) // like "Point  434324.05 4345.34"
                    throw new ApplicationException("Error MIFPoint.Parse()");

                // With a Symbol
                if (strArray.Length == 7 && string.Compare(strArray[3], "Symbol", true) == 0 )  // like "Point  x y Symbol (abc)"
                {
                    pt = new MIFPoint(double.Parse(strArray[1]),double.Parse(strArray[2]),new MIFSymbol(int.Parse(strArray[4]), int.Parse(strArray[5]), int.Parse(strArray[6])));
                }
                // Without a Symbol
                else
                {
                    pt = new MIFPoint(double.Parse(strArray[1]), double.Parse(strArray[2]),null);
                }
                return pt;
            }
            catch
            {
                throw new ApplicationException("Invalid Point string\r\n" + aString + "\r\n");
            }
        }

        /// <summary>
        /// Writes two lines: "Point x y", then the symbol's own text indented by five spaces.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(string.Format("{0} {1} {2}\r\n", "Point", mX, mY));
            sb.Append(string.Format("     {0}", mSymbol));
            return sb.ToString();
        }

        /// <summary>
        /// Converts the degree position to a pixel and lets the symbol draw itself there, passing
        /// the selection flag so it can pick its selected look. Any exception turns into a false
        /// result instead of propagating.
        /// </summary>
        public override bool Draw(Bitmap aBitmap)
        {
            try
            {
                Graphics g = Graphics.FromImage(aBitmap);
                int x, y;
                MyUtils.MapTrans.GetPixel(X, Y, out x, out y);
                mSymbol.Draw(x, y, g, mIsSelected);
                g.Dispose();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Hit-tests against a circle around the symbol. The point's pixel is moved by half the
        /// symbol size on both axes and converted back to degrees to get the symbol's center. The
        /// test passes when the pixel distance to that center is at most size·√2/2, which is half
        /// the diagonal of a size-by-size square. For example, size 10 moves the pixel by 5 and
        /// gives a radius of about 7.07 pixels. Size / 2 is integer division, so size 11 also moves
        /// it by 5.
        /// </summary>
        public override bool DoSelect(double x, double y, double select_distance)
        {
            Point pixel = MyUtils.MapTrans.GetPixel(new PointDouble(mX, mY));
            pixel.X += mSymbol.Size / 2;
            pixel.Y += mSymbol.Size / 2;
            PointDouble center = MyUtils.MapTrans.GetDegree(pixel);
            if (MyUtils.Geometry.DistFromDegPointToDegPointInPixels(x, y, center.X, center.Y, MyUtils.MapTrans.mPixelsPerDegree) <= mSymbol.Size * Math.Sqrt(2) / 2)
                return true;
            return false;
        }

        // *** member variables
        public MIFSymbol mSymbol;
        private double mX;
        private double mY;

        public override bool IsSelected
        {
            get
            {
                return mIsSelected;
            }
            set
            {
                mIsSelected = value;
            }
        }
    }
    #region  **             ** MIFLine **                         **
    ///////////////////////////////////////////////////////////////////////////
    //////     MIFLine
    ///////////////////////////////////////////////////////////////////////////
    public class MIFLine : BaseObject
    {
        /// <summary>
        /// Bounds of the width list that PutToComboLineWidth offers.
        /// </summary>
        public const int MinWidth = 1;
        public const int MaxWidth = 50;
        private MIFPen mMIFPen;
        private MIFNode mNode1;
        private MIFNode mNode2;

        public MIFPen MIFPen
        {
            get
            {
                return mMIFPen;
            }
        }

        /// <summary>
        /// Clears the combo items and adds one entry per width from MinWidth to MaxWidth, each
        /// labelled "Line width n" with n as its value string, giving 50 entries in all.
        /// </summary>
        public static void PutToComboLineWidth(System.Windows.Forms.ComboBox.ObjectCollection aItems)
        {
            aItems.Clear();
            for (int i = MinWidth; i <= MaxWidth; i++)
            {
                Strings.ItemsAdd(aItems, string.Format("Line width {0} ", i), i.ToString());
            }
        }


        //----------------------------------------------

        public override bool IsSelected
        {
            get
            {
                return mIsSelected;
            }
            set
            {
                mIsSelected = value;
            }
        }
            
        /// <summary>
        /// Hit when the pixel distance from the click to the segment between the two nodes is no
        /// more than select_distance.
        /// </summary>
        public override bool DoSelect(double x, double y, double select_distance)
        {
            if (Geometry.DistDegLineToDegPointInPixels(mNode1.X, mNode1.Y, mNode2.X, mNode2.Y, x, y, MapTrans.mPixelsPerDegree) <= select_distance)
            {
                return true;
            }
            return false;
        }

        ///////////////////////////////////////////////////////////////////////////
        //////     Draw  
        ///////////////////////////////////////////////////////////////////////////
        public override bool Draw(Bitmap aBitmap)
        {
            // Declared outside the try so the finally block can reach them.
            Graphics g = null;
            Pen aPen = null;
            try
            {
                g = Graphics.FromImage(aBitmap);
                // A selected line uses Defaults.SelectColor and ignores the pen's color. An
                // unselected one gets a new Pen from its MIFPen, which finally disposes.
                if (mIsSelected)
                    aPen = new Pen(Defaults.SelectColor, mMIFPen.Width - 1); // one pixel narrower when selected
                else
                    aPen = mMIFPen.NewPen();

                PointF ptStart = new PointF(0, 0);
                PointF ptEnd = new PointF(0, 0);
                int x, y;
                // Both end nodes are in degrees and are converted to pixel positions before
                // drawing.
                MyUtils.MapTrans.GetPixel(mNode1.X, mNode1.Y, out x, out y);
                int x1, y1;
                MyUtils.MapTrans.GetPixel(mNode2.X, mNode2.Y, out x1, out y1);

                ptStart.X = x;
                ptStart.Y = y;
                ptEnd.X = x1;
                ptEnd.Y = y1;

                g.DrawLine(aPen, ptStart, ptEnd);
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                aPen.Dispose();
                g.Dispose();
            }
        }

        /// <summary>
        /// Accepts "Line x1 y1 x2 y2", optionally followed by "Pen (a,b,c)", which is taken only
        /// when the split gives exactly nine tokens. The "Line" keyword is matched
        /// case-insensitively, but "Pen" is matched case-sensitively. With any other layout the pen
        /// is left null and the constructor supplies a default. Nodes are created with IsRead true
        /// because they come from text.
        /// </summary>
        public static MIFLine Parse(string aString)
        {
            try
            {
                MIFLine mln = null;
                string[] strArray = Strings.Split(aString, new char[] { ' ', '\t', ',', '(', ')', '\n', '\r' });
                if (string.Compare(strArray[0], "Line", true) != 0)
                    throw new ApplicationException("Error MIFLine.Parse()");

                if (strArray.Length == 9 && string.Compare(strArray[5], "Pen") == 0)
                {
                    mln = new MIFLine(new MIFNode(double.Parse(strArray[1]), double.Parse(strArray[2]), true), new MIFNode(double.Parse(strArray[3]), double.Parse(strArray[4]), true), new MIFPen(int.Parse(strArray[6]), int.Parse(strArray[7]), int.Parse(strArray[8])));
                }
                else
                    mln = new MIFLine(new MIFNode(double.Parse(strArray[1]), double.Parse(strArray[2]), true), new MIFNode(double.Parse(strArray[3]), double.Parse(strArray[4]), true), null);
                return mln;
            }
            catch
            {
                throw new ApplicationException("Invalid Line string \r\n" + aString);

            }
        }

        /// <summary>
        /// Writes "Line" and both nodes as "x y" pairs on one line, then the pen on a tab-indented
        /// line.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(string.Format("{0} {1} {2}\r\n", "Line", mNode1, mNode2));
            sb.Append(string.Format("\t{0}", mMIFPen));
            return sb.ToString();
        }

        /// <summary>
        /// Stores the nodes as given and builds a MIFPen from the given pen, or a default one when
        /// it is null. The box is the min and max of the two endpoints, so the order of the nodes
        /// does not matter.
        /// </summary>
        public MIFLine(MIFNode aNode1, MIFNode aNode2, MIFPen aPen)
        {
            mNode1 = aNode1;
            mNode2 = aNode2;
            if (aPen == null)
                mMIFPen = new MIFPen();
            else
                mMIFPen = new MIFPen(aPen);

            mMinX = Math.Min(mNode1.X, mNode2.X);
            mMinY = Math.Min(mNode1.Y, mNode2.Y);
            mMaxX = Math.Max(mNode1.X, mNode2.X);
            mMaxY = Math.Max(mNode1.Y, mNode2.Y);
        }
    }
    #endregion

    #region  **             ** MIFPolyLine **                         **
    ///////////////////////////////////////////////////////////////////////////
    //////     MIFPolyLine
    ///////////////////////////////////////////////////////////////////////////
    public class MIFPolyLine : BaseObject
    {
        /// <summary>
        /// List of MIFSection objects. The constructor stores the caller's list itself, so adding
        /// to or removing from that list changes this polyline.
        /// </summary>
        public ArrayList mSections;
        private bool mIsSmooth;
        private MIFPen mMIFPen;

        #region *** Basic
        public MIFPen MIFPen
        {
            get
            {
                return mMIFPen;
            }
        }

        /// <summary>
        /// Sets the width on the polyline's own pen and then on every section's pen. Sections draw
        /// with their own pen, so changing only the polyline's pen would not show on screen.
        /// </summary>
        public void SetMIFPenWidth(int aWidth)
        {
            mMIFPen.Width = aWidth;
            for (int i = 0; i < mSections.Count; i++)
            {
                (mSections[i] as MIFSection).MIFPen.Width = mMIFPen.Width;
            }
        }

        /// <summary>
        /// Same pattern as SetMIFPenWidth, but for the color.
        /// </summary>
        public void SetMIFPenColor(int aRGB)
        {
            mMIFPen.MIFColor = aRGB;
            for (int i = 0; i < mSections.Count; i++)
            {
                (mSections[i] as MIFSection).MIFPen.MIFColor = mMIFPen.MIFColor;
            }
        }
        /// <summary>
        /// MIFSection.RemoveAt empties a section once it has one node or none left. This method
        /// then drops the empty section from the list. For example, removing one node from a
        /// two-node section removes the whole section.
        /// </summary>
        public void RemoveNodeAt(int aSection, int Idx)
        {
            (mSections[aSection] as MIFSection).RemoveAt(Idx);
            if ((mSections[aSection] as MIFSection).Nodes.Count <= 0) mSections.RemoveAt(aSection);
        }
        /// <summary>
        /// This and the next three scan all sections. An empty list leaves MaxValue for the
        /// minimums and MinValue for the maximums, giving an inverted box.
        /// </summary>
        private double GetMinX()
        {
            double d = double.MaxValue;
            for (int i = 0; i < mSections.Count; i++)
            {
                if ((mSections[i] as MIFSection).MinX < d)
                    d = (mSections[i] as MIFSection).MinX;
            }
            return d;
        }
        private double GetMinY()
        {
            double d = double.MaxValue;
            for (int i = 0; i < mSections.Count; i++)
            {
                if ((mSections[i] as MIFSection).MinY < d)
                    d = (mSections[i] as MIFSection).MinY;
            }
            return d;
        }
        private double GetMaxX()
        {
            double d = double.MinValue;
            for (int i = 0; i < mSections.Count; i++)
            {
                if ((mSections[i] as MIFSection).MaxX > d)
                    d = (mSections[i] as MIFSection).MaxX;
            }
            return d;
        }
        private double GetMaxY()
        {
            double d = double.MinValue;
            for (int i = 0; i < mSections.Count; i++)
            {
                if ((mSections[i] as MIFSection).MaxY > d)
                    d = (mSections[i] as MIFSection).MaxY;
            }
            return d;
        }
        public void Clear()
        {
            mSections.Clear();
        }
        /// <summary>
        /// Widens the cached box to take in the new section and never shrinks it.
        /// </summary>
        public void AddSection(MIFSection aSection)
        {
            mSections.Add(aSection);
            mMinX = Math.Min(mMinX, aSection.MinX);
            mMinY = Math.Min(mMinY, aSection.MinY);
            mMaxX = Math.Max(mMaxX, aSection.MaxX);
            mMaxY = Math.Max(mMaxY, aSection.MaxY);
        }
        #endregion


        /// <summary>
        /// The setter copies the flag to every section, because each section checks its own flag
        /// when it draws.
        /// </summary>
        public override bool IsSelected
        {
            get
            {
                return mIsSelected;
            }
            set
            {
                mIsSelected = value;
                for (int i = 0; i < mSections.Count; i++) 
                    (mSections[i] as MIFSection).IsSelected = mIsSelected;
            }
        }
        /// <summary>
        /// True as soon as any one section is hit.
        /// </summary>
        public override bool DoSelect(double x, double y, double select_distance)
        {
            for (int i = 0; i < mSections.Count; i++)
            {
                if ((mSections[i] as BaseObject).DoSelect(x, y, select_distance))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Stops at the first section that fails and returns false; sections earlier in the list
        /// are already painted on the bitmap.
        /// </summary>
        public override bool Draw(Bitmap aBitmap)
        {
            for (int i = 0; i < mSections.Count; i++)
            {
                if (!(mSections[i] as BaseObject).Draw(aBitmap))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The bounding box is computed from the sections after they are stored, so the list must
        /// hold MIFSection objects when this runs.
        /// </summary>
        public MIFPolyLine(bool IsSmooth, MIFPen aPen, ArrayList aSections)
        {
            mSections = aSections;
            mIsSmooth = IsSmooth;
            if (aPen == null)
                mMIFPen = new MIFPen();
            else
                mMIFPen = new MIFPen(aPen);

            mMinX = GetMinX();
            mMinY = GetMinY();
            mMaxX = GetMaxX();
            mMaxY = GetMaxY();
        }
        /// <summary>
        /// Writes "Multiple n" only when there is more than one section, so a one-section polyline
        /// reads back through Parse's single-section path. Section texts follow, then the pen.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Pline");
            if (mSections.Count > 1)
                sb.Append(string.Format(" {0} {1}\r\n", "Multiple", mSections.Count));

            for (int i = 0; i < mSections.Count; i++)
            {
                sb.Append(mSections[i]);
            }
            sb.Append(mMIFPen);
            return sb.ToString();
        }
        /// <summary>
        /// Walks the tokens with one pointer. For example, "Pline 2 0 0 1 1 Pen (1,2,0)": one
        /// section; the node count is token 1; the nodes are tokens 2–3 and 4–5; the pointer stops
        /// at 5 and then steps to 6, which is "Pen". Tokens 7–9 become the pen and the pointer
        /// moves to 10, which is past the end, so there is no Smooth check. Optional clauses must
        /// come in the order Pen, then Smooth.
        /// </summary>
        public static MIFPolyLine Parse(string aString)
        {
            try
            {
                string[] strArray = Strings.Split(aString, new char[] { ' ', '\t', ',', '(', ')', '\n', '\r' });
                if (string.Compare(strArray[0], "Pline", true) != 0)
                    throw new ApplicationException("Invalid PLine string");

                int nSections = 1;
                int allocPointInStrArray = 0;
                // This keyword test is case-sensitive, unlike the test for "Pline".
                if (string.Compare(strArray[1], "Multiple") == 0)
                {
                    nSections = int.Parse(strArray[2]);
                    allocPointInStrArray = 2;
                }
                ArrayList aSections = new ArrayList(nSections);

                for (int i = 0; i < nSections; i++)
                {
                    // The pre-increment lands on each node count in turn. Without "Multiple" the
                    // pointer starts at 0, so the first count is token 1. With "Pline Multiple 2
                    // ..." it starts at 2, so the first count is token 3, after "Pline",
                    // "Multiple" and the section count.
                    int nNodes = int.Parse(strArray[++allocPointInStrArray]);
                    ArrayList aNodes = new ArrayList(nNodes);
                    for (int j = 0; j < nNodes; j++)
                    {
                        MIFNode nd = new MIFNode(double.Parse(strArray[++allocPointInStrArray]), double.Parse(strArray[++allocPointInStrArray]), true);
                        aNodes.Add(nd);
                    }
                    MIFSection se = new MIFSection(aNodes, SectionType.PolyLine, new MIFPen(), new MIFBrush());
                    aSections.Add(se);
                }

                bool IsSmooth = false;
                MIFPen aPen = new MIFPen();
                // Moves past the last node's Y token to the first optional keyword, if there is
                // one.
                ++allocPointInStrArray;
                if (allocPointInStrArray < strArray.Length)
                {
                    if (string.Compare(strArray[allocPointInStrArray], "Pen", true) == 0)
                    {
                        int number1 = int.Parse(strArray[++allocPointInStrArray]);
                        int number2 = int.Parse(strArray[++allocPointInStrArray]);
                        aPen = new MIFPen(number1, number2, int.Parse(strArray[++allocPointInStrArray]));
                        ++allocPointInStrArray;
                    }
                }

                // Checked after the Pen block, so "Smooth" is found whether or not a pen came
                // first. The match is case-sensitive.
                if (allocPointInStrArray < strArray.Length)
                {
                    if (string.Compare(strArray[allocPointInStrArray], "Smooth") == 0)
                    {
                        IsSmooth = true;
                    }
                }

                // Every section gets the same MIFPen instance, so changing one section's pen
                // object changes all of them.
                for (int i = 0; i < aSections.Count; i++)
                {
                    (aSections[i] as MIFSection).MIFPen = aPen;
                }
                return new MIFPolyLine(IsSmooth, aPen, aSections);
            }
            catch
            {
                // Any parse failure, including a token index beyond the end, is rethrown with the
                // input string appended.
                throw new ApplicationException("Invalie PLine string" + aString);
            }

        }
    }
    #endregion

    #region  **             ** MIFRegion **                         **
    ///////////////////////////////////////////////////////////////////////////
    //////     MIFRegion
    ///////////////////////////////////////////////////////////////////////////
    public class MIFRegion : BaseObject
    {
        /// <summary>
        /// Polygon sections. The constructor stores the caller's list directly, as MIFPolyLine
        /// does.
        /// </summary>
        public ArrayList mSections;
        public MIFPen mMIFPen;
        private MIFBrush mMIFBrush;
        /// <summary>
        /// Either the parsed "Center" point, with IsRead true, or a centroid computed from the
        /// nodes, with IsRead false. Only a parsed center is written by ToString.
        /// </summary>
        private MIFNode mCenter;

        public MIFPen MIFPen
        {
            get
            {
                return mMIFPen;
            }
        }

        public MIFBrush MIFBrush
        {
            get
            {
                return mMIFBrush;
            }
        }

        #region *** Basic
        public void SetMIFPenWidth(int aWidth)
        {
            mMIFPen.Width = aWidth;
            for (int i = 0; i < mSections.Count; i++)
            {
                (mSections[i] as MIFSection).MIFPen.Width = mMIFPen.Width;
            }
        }

        public void SetMIFPenColor(int aRGB)
        {
            mMIFPen.MIFColor = aRGB;
            for (int i = 0; i < mSections.Count; i++)
            {
                (mSections[i] as MIFSection).MIFPen.MIFColor = mMIFPen.MIFColor;
            }
        }

        /// <summary>
        /// Sets the brush back color on the region's brush and on each section's brush.
        /// </summary>
        public void SetMIFBrushColor(int aRGB)
        {
            mMIFBrush.MIFBackColor = aRGB;
            for (int i = 0; i < mSections.Count; i++)
            {
                (mSections[i] as MIFSection).MIFBrush.MIFBackColor = mMIFBrush.MIFBackColor;
            }
        }
        /// <summary>
        /// Removes a node. If that leaves the section with one node or none, the section is emptied
        /// and dropped, as in MIFPolyLine.RemoveNodeAt.
        /// </summary>
        public void RemoveNodeAt(int aSection, int Idx)
        {
            (mSections[aSection] as MIFSection).RemoveAt(Idx);
            if ((mSections[aSection] as MIFSection).Nodes.Count <= 0) mSections.RemoveAt(aSection);
        }

        public void AddSection(MIFSection aSection)
        {
            mSections.Add(aSection);
            mMinX = Math.Min(mMinX, aSection.MinX);
            mMinY = Math.Min(mMinY, aSection.MinY);
            mMaxX = Math.Max(mMaxX, aSection.MaxX);
            mMaxY = Math.Max(mMaxY, aSection.MaxY);
        }

        /// <summary>
        /// Both methods defer to the ArrayList, which does not override Equals or GetHashCode. Two
        /// regions are therefore equal only when they hold the very same section list object.
        /// </summary>
        public override int GetHashCode()
        {
            return mSections.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType()) return false;
            return mSections.Equals((obj as MIFRegion).mSections);
        }
        #endregion

        /// <summary>
        /// Pushes the flag down to every section, because sections pick their selected look from
        /// their own flag.
        /// </summary>
        public override bool IsSelected
        {
            get
            {
                return mIsSelected;
            }
            set
            {
                mIsSelected = value;
                for (int i = 0; i < mSections.Count; i++)
                {
                    (mSections[i] as MIFSection).IsSelected = mIsSelected;
                }
            }
        }
        /// <summary>
        /// Polygon sections use an inside-polygon test, so a click anywhere within any ring of the
        /// region counts as a hit.
        /// </summary>
        public override bool DoSelect(double x, double y, double select_distance)
        {
            for (int i = 0; i < mSections.Count; i++)
            {
                if ((mSections[i] as MIFSection).DoSelect(x, y, select_distance))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// As in MIFPolyLine, an empty section list yields an inverted box of MaxValue and
        /// MinValue.
        /// </summary>
        private double GetMinX()
        {
            double d = double.MaxValue;
            for (int i = 0; i < mSections.Count; i++)
            {
                if ((mSections[i] as MIFSection).MinX < d)
                    d = (mSections[i] as MIFSection).MinX;
            }
            return d;
        }
        private double GetMinY()
        {
            double d = double.MaxValue;
            for (int i = 0; i < mSections.Count; i++)
            {
                if ((mSections[i] as MIFSection).MinY < d)
                    d = (mSections[i] as MIFSection).MinY;
            }
            return d;
        }
        private double GetMaxX()
        {
            double d = double.MinValue;
            for (int i = 0; i < mSections.Count; i++)
            {
                if ((mSections[i] as MIFSection).MaxX > d)
                    d = (mSections[i] as MIFSection).MaxX;
            }
            return d;
        }
        private double GetMaxY()
        {
            double d = double.MinValue;
            for (int i = 0; i < mSections.Count; i++)
            {
                if ((mSections[i] as MIFSection).MaxY > d)
                    d = (mSections[i] as MIFSection).MaxY;
            }
            return d;
        }

        ///////////////////////////////////////////////////////////////////////////
        //////     Draw
        ///////////////////////////////////////////////////////////////////////////
        public override bool Draw(Bitmap aBitmap)
        {
            // Before drawing, each section's pen and brush are replaced with the region's own.
            // Whatever Parse or the Set methods put on the sections is overridden here, and the
            // sections keep the region's objects afterward.
            for (int i = 0; i < mSections.Count; i++)
            {
                (mSections[i] as MIFSection).MIFPen = mMIFPen;
                (mSections[i] as MIFSection).MIFBrush = mMIFBrush;
                if (!(mSections[i] as BaseObject).Draw(aBitmap))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Writes "Region n", the sections, the pen and the brush. A "Center x y" line, with the
        /// label right-aligned in ten characters, is added only when the center was read from text.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(string.Format("{0} {1}\r\n", "Region", mSections.Count));
            for (int i = 0; i < mSections.Count; i++)
            {
                sb.Append(mSections[i] as MIFSection);
            }
            sb.Append(mMIFPen);
            sb.Append(mMIFBrush);
            if (mCenter.IsRead)
                sb.Append(string.Format("{0,10} {1}\r\n", "Center", mCenter));
            return sb.ToString();
        }
        /// <summary>
        /// mSections must be set before CalcCentroid, which reads it, and before the box scans.
        /// Null pen and brush are replaced by defaults, while a given pen or brush is kept as the
        /// same object.
        /// </summary>
        public MIFRegion(ArrayList aPolygons, MIFPen aPen, MIFBrush aBrush, MIFNode aCenter)
        {
            mSections = aPolygons;
            mMIFPen = aPen;
            mMIFBrush = aBrush;
            mCenter = aCenter;
            if (mCenter == null)
                mCenter = CalcCentroid();
            if (mMIFPen == null)
                mMIFPen = new MIFPen();
            if (mMIFBrush == null)
                mMIFBrush = new MIFBrush();

            mMinX = GetMinX();
            mMinY = GetMinY();
            mMaxX = GetMaxX();
            mMaxY = GetMaxY();
        }
        /// <summary>
        /// Layout: "Region n", then for each section a node count followed by that many x y pairs,
        /// then optional "Pen (a,b,c)", "Brush (a,b,c)" and "Center x y" in that order. For
        /// example, "Region 1 3 0 0 1 0 0 1 Pen (1,2,0)": the pointer reads 1 at token 1 and 3 at
        /// token 2; the nodes are tokens 3–8; "Pen" is token 9, its values are tokens 10–12, and
        /// the pointer ends at 13. "Pen" is matched case-insensitively; "Brush" and "Center" are
        /// matched case-sensitively.
        /// </summary>
        public static MIFRegion Parse(string aString)
        {
            MIFPen pn = null;
            MIFBrush br = null;
            MIFNode cn = null;
            try
            {
                if (aString == null) throw new ApplicationException("Invalid Region string");
                int ptr = 0;
                string[] strs = Strings.Split(aString, new char[] { ' ', '\t', ',', '(', ')', '\n', '\r' });
                if (string.Compare(strs[ptr], "Region", true) != 0)
                    throw new ApplicationException("Invalid Region string");
                ptr++;                                             // 1
                int nSections = int.Parse(strs[ptr]);

                ArrayList aSections = new ArrayList(nSections);
                ptr++;                                             // 2
                for (int i = 0; i < nSections; i++)
                {
                    int nNodes = int.Parse(strs[ptr]);
                    ArrayList nodes = new ArrayList(nNodes);
                    ptr++;                                         // 3
                    for (int j = 0; j < nNodes; j++)
                    {
                        MIFNode nd = new MIFNode(double.Parse(strs[ptr]), double.Parse(strs[ptr + 1]), true);
                        nodes.Add(nd);
                        ptr += 2;                                  // +2
                    }
                    MIFSection se = new MIFSection(nodes, SectionType.Polygon, new MIFPen(), new MIFBrush());
                    aSections.Add(se);
                }

                if (ptr < strs.Length)
                    if (string.Compare(strs[ptr], "Pen", true) == 0)
                    {
                        ptr++;
                        pn = new MIFPen(int.Parse(strs[ptr]), int.Parse(strs[ptr + 1]), int.Parse(strs[ptr + 2]));
                        ptr += 3;
                    }

                if (ptr < strs.Length)
                    if (string.Compare(strs[ptr], "Brush") == 0)
                    {
                        ptr++;
                        br = new MIFBrush(int.Parse(strs[ptr]), int.Parse(strs[ptr + 1]), int.Parse(strs[ptr + 2]));
                        ptr += 3;
                    }
                if (ptr < strs.Length)
                    if (string.Compare(strs[ptr], "Center") == 0)
                    {
                        ptr++;
                        cn = new MIFNode(double.Parse(strs[ptr]), double.Parse(strs[ptr + 1]), true);
                        ptr += 2;
                    }

                // Sections get the parsed pen, or a default pen if no Pen clause was present. Draw
                // replaces section pens and brushes with the region's own before drawing.
                for (int i = 0; i < aSections.Count; i++)
                {
                    (aSections[i] as MIFSection).MIFPen = pn ?? new MIFPen();
                }

                return new MIFRegion(aSections, pn, br, cn);
            }
            catch (Exception e)
            {
                // Unlike the other Parse methods, a failure shows a message box and returns null,
                // so callers must check for null.
                MessageBox.Show(e.Message); return null;
            }
        }

        /// <summary>
        /// Averages every node of every section, not the area centroid, and a node listed twice
        /// counts twice. For example, nodes (0,0), (2,0) and (0,2) give (0.667, 0.667). With no
        /// nodes the double division 0/0 gives NaN.
        /// </summary>
        private MIFNode CalcCentroid()
        {
            double x = 0.0;
            double y = 0.0;
            int nNodes = 0;
            for (int i = 0; i < mSections.Count; i++)
            {
                MIFSection aSection = mSections[i] as MIFSection;
                for (int j = 0; j < aSection.Nodes.Count; j++)
                {
                    MIFNode aNode = aSection.Nodes[j] as MIFNode;
                    nNodes++;
                    x += aNode.X;
                    y += aNode.Y;
                }
            }
            // IsRead false marks this point as computed, which keeps it out of ToString.
            return new MIFNode(x / nNodes, y / nNodes, false);
        }
    }
    #endregion

    #region  **             ** MIFSection **                        **
    ///////////////////////////////////////////////////////////////////////////
    //////     MIFSection
    ///////////////////////////////////////////////////////////////////////////
    public class MIFSection : BaseObject
    {
        /// <summary>
        /// The MIFNode list passed to the constructor, held as the same list object.
        /// </summary>
        private ArrayList mNodes;
        private MIFPen m_MIFPen;
        private MIFBrush m_MIFBrush;
        /// <summary>
        /// Polygon sections are filled and hit-tested by inside or outside; other types are
        /// hit-tested by distance to each segment.
        /// </summary>
        private SectionType m_SectionType;

        public void Clear()
        {
            mNodes.Clear();
        }

        public MIFPen MIFPen
        {
            get
            {
                return m_MIFPen; // pen
            }
            set
            {
                m_MIFPen = value;
            }
        }

        public MIFBrush MIFBrush
        {
            get
            {
                return m_MIFBrush; // brush
            }
            set
            {
                m_MIFBrush = value;
            }
        }

        /// <summary>
        /// Widens the cached box to include the new node; removals never shrink it.
        /// </summary>
        public void AddNode(MIFNode aNode)
        {
            mNodes.Add(aNode);
            mMinX = Math.Min(mMinX, aNode.X);
            mMinY = Math.Min(mMinY, aNode.Y);
            mMaxX = Math.Max(mMaxX, aNode.X);
            mMaxY = Math.Max(mMaxY, aNode.Y);
        }

        /// <summary>
        /// When one node or none remains, the list is emptied. The owning polyline or region then
        /// removes the section. For example, a 3-node section keeps 2 nodes, but removing from a
        /// 2-node section leaves it empty.
        /// </summary>
        public void RemoveAt(int aIdx)
        {
            mNodes.RemoveAt(aIdx);
            if (mNodes.Count <= 1) mNodes.Clear();
        }

        /// <summary>
        /// XORs the node hashes onto the base hash. The XOR ignores node order, while Equals
        /// compares nodes in order.
        /// </summary>
        public override int GetHashCode()
        {
            int hashcode = base.GetHashCode();
            for (int i = 0; i < mNodes.Count; i++)
            {
                hashcode ^= mNodes[i].GetHashCode();
            }
            return hashcode;
        }
        /// <summary>
        /// Equal only for the same type and the same node count, with each node matching in order
        /// using MIFNode's exact X and Y comparison.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType()) return false;
            if (mNodes.Count != (obj as MIFSection).mNodes.Count) return false;
            for (int i = 0; i < mNodes.Count; i++)
            {
                if (!mNodes[i].Equals((obj as MIFSection).mNodes[i]))
                    return false;
            }
            return true;
        }

        public override bool IsSelected
        {
            get
            {
                return mIsSelected;
            }
            set
            {
                mIsSelected = value;
            }
        }
        /// <summary>
        /// Even-odd ray casting for polygons. j runs one step ahead of i and wraps to 0, so the
        /// edge from the last node back to the first is included. An edge counts when it crosses
        /// the horizontal line at y, with one end strictly below y and the other at or above it.
        /// Because of that rule nd2.Y − nd1.Y is never zero in the division. Each crossing left of
        /// x flips the result. For example, the square (0,0),(2,0),(2,2),(0,2) and the point (1,1)
        /// give one crossing at x=0, so the point is inside. select_distance plays no part here.
        /// </summary>
        public override bool DoSelect(double x, double y, double select_distance)
        {
            if (m_SectionType == SectionType.Polygon)
            {
                bool oddNodes = false;
                int j = 0;
                for (int i = 0; i < mNodes.Count; i++)
                {
                    j++;
                    if (j == mNodes.Count) j = 0;
                    MIFNode nd1 = (MIFNode)mNodes[i];
                    MIFNode nd2 = (MIFNode)mNodes[j];

                    if ((nd1.Y < y && nd2.Y >= y) || (nd2.Y < y && nd1.Y >= y))
                    {
                        if (nd1.X + (y - nd1.Y) / (nd2.Y - nd1.Y) * (nd2.X - nd1.X) < x)
                        {
                            oddNodes = !oddNodes;
                        }
                    }
                }
                return oddNodes;
            }
            else
            {
                // Tests each consecutive pair of nodes as a segment. With fewer than two nodes the
                // loop does not run, so nothing is hit.
                for (int i = 0; i < mNodes.Count - 1; i++)
                {
                    if (Geometry.DistDegLineToDegPointInPixels((mNodes[i] as MIFNode).X, (mNodes[i] as MIFNode).Y, (mNodes[i + 1] as MIFNode).X, (mNodes[i + 1] as MIFNode).Y, x, y, MapTrans.mPixelsPerDegree) <= select_distance)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// The box is computed from the nodes before the type and styles are stored. An empty node
        /// list gives an inverted box of MaxValue and MinValue.
        /// </summary>
        public MIFSection(ArrayList aNodes, SectionType aSectionType, MIFPen aMIFPen, MIFBrush aMIFBrush)
        {
            mNodes = aNodes;
            mMinX = GetMinX();
            mMinY = GetMinY();
            mMaxX = GetMaxX();
            mMaxY = GetMaxY();
            m_SectionType = aSectionType;
            m_MIFPen = aMIFPen;
            m_MIFBrush = aMIFBrush;
        }

        /// <summary>
        /// Writes the node count and then one "x y" line per node. The line break here is "\n\r",
        /// not the "\r\n" used elsewhere.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("  " + mNodes.Count.ToString() + "\n\r");
            for (int i = 0; i < mNodes.Count; i++)
            {
                sb.Append(mNodes[i].ToString());
                sb.Append("\n\r");
            }
            return sb.ToString();
        }

        // Data Access
        public ArrayList Nodes
        {
            get
            {
                return mNodes;
            }
        }

        /// <summary>
        /// Converts every node to a pixel. Polygons are filled first and the outline is drawn on
        /// top. DrawLines joins consecutive points only, so a ring closes visibly only if its last
        /// node repeats its first. The pts.Length check is needed because DrawLines rejects fewer
        /// than two points. When selected, the outline uses Defaults.SelectColor at one pixel
        /// narrower than the section pen, while the fill keeps the section brush.
        /// </summary>
        public override bool Draw(Bitmap aBitmap)
        {
            Graphics g = null;
            Pen aPen = null;
            Brush aBrush = null;

            try
            {
                g = Graphics.FromImage(aBitmap);
                int x, y;
                Point[] pts = new Point[mNodes.Count];
                for (int i = 0; i < mNodes.Count; i++)
                {
                    MyUtils.MapTrans.GetPixel((mNodes[i] as MIFNode).X, (mNodes[i] as MIFNode).Y, out x, out y);
                    Point pt = new Point(x, y);
                    pts[i] = pt;
                }

                if (mIsSelected)
                {
                    aPen = new Pen(Defaults.SelectColor, MIFPen.Width - 1);
                    aBrush = m_MIFBrush.NewBrush();
                    if (m_SectionType == SectionType.Polygon)
                        g.FillPolygon(aBrush, pts);

                    if (pts.Length > 1) g.DrawLines(aPen, pts);
                }
                else
                {
                    aPen = m_MIFPen.NewPen();
                    aBrush = m_MIFBrush.NewBrush();
                    if (m_SectionType == SectionType.Polygon)
                        g.FillPolygon(aBrush, pts);

                    if (pts.Length > 1) g.DrawLines(aPen, pts);
                }
            }
            catch
            {
                return false;
            }
            finally
            {
                if (aBrush != null) aBrush.Dispose();
                if (aPen != null) aPen.Dispose();
                g.Dispose();
            }
            return true;
        }

        /// <summary>
        /// Reads a bare node count followed by x y pairs, with no keyword. RemoveEmptyEntries drops
        /// the empty tokens left by adjacent separators. Exceptions are not caught here and reach
        /// the caller.
        /// </summary>
        public static MIFSection Parse(string aString, SectionType aSectionType)
        {
            if (aString == null) throw new ApplicationException("Invalid Section string");
            string[] strArray = aString.Split(new char[] { ' ', '\t', ',', '(', ')', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            int nNodes = int.Parse(strArray[0]);
            int ptr = 1;
            ArrayList nodes = new ArrayList(nNodes);
            for (int i = 0; i < nNodes; i++)
            {
                // Both arguments are evaluated left to right, so the first ptr++ reads X and the
                // second reads Y.
                MIFNode nd = new MIFNode(double.Parse(strArray[ptr++]), double.Parse(strArray[ptr++]), true);
                nodes.Add(nd);
            }
            return new MIFSection(nodes, aSectionType, new MIFPen(), new MIFBrush());
        }

        /// <summary>
        /// This and the next three scan the nodes. They return MaxValue or MinValue when the list
        /// is empty.
        /// </summary>
        private double GetMinX()
        {
            double d = double.MaxValue;
            for (int i = 0; i < mNodes.Count; i++)
            {
                if ((mNodes[i] as MIFNode).X < d)
                    d = (mNodes[i] as MIFNode).X;
            }
            return d;
        }
        private double GetMinY()
        {
            double d = double.MaxValue;
            for (int i = 0; i < mNodes.Count; i++)
            {
                if ((mNodes[i] as MIFNode).Y < d)
                    d = (mNodes[i] as MIFNode).Y;
            }
            return d;
        }
        private double GetMaxX()
        {
            double d = double.MinValue;
            for (int i = 0; i < mNodes.Count; i++)
            {
                if ((mNodes[i] as MIFNode).X > d)
                    d = (mNodes[i] as MIFNode).X;
            }
            return d;
        }
        private double GetMaxY()
        {
            double d = double.MinValue;
            for (int i = 0; i < mNodes.Count; i++)
            {
                if ((mNodes[i] as MIFNode).Y > d)
                    d = (mNodes[i] as MIFNode).Y;
            }
            return d;
        }
    }
    #endregion

    #region  **             ** MIFNode **                           **
    ///////////////////////////////////////////////////////////////////////////
    ////  MIFNode
    ///////////////////////////////////////////////////////////////////////////
    public class MIFNode
    {
        private double mX;
        private double mY;
        /// <summary>
        /// True for nodes read from text; MIFRegion.CalcCentroid creates its node with false.
        /// </summary>
        private bool mIsRead;

        /// <summary>
        /// XOR of the coordinate hashes, so (1,2) and (2,1) hash alike. Equal nodes still always
        /// share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            return mX.GetHashCode() ^ mY.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType()) return false;
            // Exact double comparison, with no tolerance; 0.1+0.2 and 0.3 are not equal.
            return mX == (obj as MIFNode).mX && mY == (obj as MIFNode).mY;
        }
        public bool IsRead
        {
            get
            {
                return mIsRead;
            }
        }
        public MIFNode(double aX, double aY, bool IsRead)
        {
            mX = aX;
            mY = aY;
            mIsRead = IsRead;
        }

        /// <summary>
        /// Default formatting, so the text follows the current culture, as the double.Parse calls
        /// in the Parse methods do.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(string.Format("{0} {1}", mX, mY));
            return sb.ToString();
        }

        public double X
        {
            get
            {
                return mX;
            }
        }

        public double Y
        {
            get
            {
                return mY;
            }
        }
    }
    #endregion 

    ///////////////////////////////////////////////////////////////////////////
    //////     MIFEmpty
    ///////////////////////////////////////////////////////////////////////////
    public sealed class MIFEmpty : BaseObject
    {
        public MIFEmpty()
        {
            // The empty box of MIFSection, so the map extents leave the entry out.
            mMinX = mMinY = double.MaxValue;
            mMaxX = mMaxY = double.MinValue;
        }

        #region *** Properties
        /// <summary>
        /// The setter stores false whatever value is given.
        /// </summary>
        public override bool IsSelected
        {
            get
            {
                return mIsSelected;
            }
            set
            {
                mIsSelected = false;
            }
        }
        #endregion

        #region *** Public Methods
        /// <summary>
        /// Draws nothing but reports success, so a drawing loop that stops on false keeps going.
        /// </summary>
        public override bool Draw(Bitmap aBitmap)
        {
            return true;
        }

        /// <summary>
        /// Never reports a hit, whatever the position.
        /// </summary>
        public override bool DoSelect(double x, double y, double select_distance)
        {
            return false;
        }
        #endregion
    }
}
