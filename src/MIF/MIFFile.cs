/*
 * Reads, edits, draws and writes a MIF/MID file pair. Header lines of the .MIF file go into
 * MIFHeader, each object block after "Data" goes into MIFData, and the attribute line at the same
 * position in the .MID file goes into MIDData. Object i and row i are linked by position and by
 * the object's Properties reference, so reading, adding and removing always touch both lists at
 * the same index. The drawing methods turn mouse pixels into degrees through MapTrans, change the
 * objects or the view, redraw onto the PictureBox image and invalidate the box. Saving writes the
 * .MIF, then a .MID and a .GPS file beside it.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using MyUtils;
using MIF.Primitives;

namespace MIF
{
	/// <summary>
	/// One path names three sibling files. The header, the objects and the attribute rows are held
	/// in three parts that the methods below keep in step.
	/// </summary>
	public class MIFFile
	{
		/// <summary>
		/// The constructor's defaults let a newly created file be saved with a complete header
		/// before anything has been read.
		/// </summary>
		public class MIFHeader
		{
			public MIFHeader()
			{
				mVersion=Defaults.Header_Version.ToString();
				mDelimiter=Defaults.Header_Delimiter;
				mCharSet=Defaults.Header_Charset;
				mColumns=new MIFColumn[0];
				mCoordSys="";			// Earth Projection 1, 104
				mIndex=new int[0];
				mUnique=new int[0];
				// Save leaves out the CoordSys and Transform lines while these fields are empty or
				// only whitespace.
				mTramsform="";
			}

			public string mVersion;						// Номер версии MIF/MID
			public string mCharSet;						// Кодировка
			public string mDelimiter;					// Символ-разделитель
			public int[] mUnique;						// Поля с уникальным индексом
			public int[] mIndex;							// Поля с индексом поиска
			public string mCoordSys;						// Координатная система
			public string mTramsform;					// Параметры проекции
			public MIFColumn[] mColumns;					// Описание колонок
			
			/// <summary>
			/// Only the first space-separated word is compared, ignoring case, so "columns 3"
			/// matches. Null gives false. An empty string or a line with a leading space yields an
			/// empty first word, which matches none of the keywords.
			/// </summary>
			public static bool IsHeaderObject(string aString)
			{
				if(aString==null) return false;
				aString=aString.Split(new Char[] {' '})[0];
				if	(	String.Compare(aString,"Version",true)!=0
					&&	String.Compare(aString,"Charset",true)!=0
					&&	String.Compare(aString,"Delimiter",true)!=0
					&&	String.Compare(aString,"Unique",true)!=0
					&&	String.Compare(aString,"Index",true)!=0
					&&	String.Compare(aString,"CoordSys",true)!=0
					&&	String.Compare(aString,"Transform",true)!=0
					&&	String.Compare(aString,"Columns",true)!=0)
					return false;
				else
					return true; 
			}

			/// <summary>
			/// Lines are written in a fixed order: Version, quoted Charset and Delimiter, optional
			/// Unique and Index lists, optional CoordSys and Transform, then the column count with
			/// one indented "name type" line per column. For example, mUnique {1,3} is written as
			/// "Unique 1,3". Any exception gives false, possibly after part of the header has been
			/// written.
			/// </summary>
			public bool Save(CommandWriter aStreamWriter)
			{
				try
				{
					aStreamWriter.WriteLine("Version "+mVersion);
					aStreamWriter.WriteLine("Charset \""+mCharSet+"\"");
					aStreamWriter.WriteLine("Delimiter \""+mDelimiter+"\"");
					if(mUnique.Length>0)
					{
						aStreamWriter.Write("Unique ");
						for(int i=0;i<mUnique.Length;i++)
						{
							aStreamWriter.Write(mUnique[i].ToString());
							if(i<mUnique.Length-1) aStreamWriter.Write(",");
						}
						aStreamWriter.WriteLine();
					}
					if(mIndex.Length>0)
					{
						aStreamWriter.Write("Index ");
						for(int i=0;i<mIndex.Length;i++)
						{
							aStreamWriter.Write(mIndex[i].ToString());
							if(i<mIndex.Length-1) aStreamWriter.Write(",");
						}
						aStreamWriter.WriteLine();
					}
					if(mCoordSys.Trim()!="")
					{
						aStreamWriter.WriteLine(String.Format("{0} {1}","CoordSys",mCoordSys));
					}
					if(mTramsform.Trim()!="")
					{
						aStreamWriter.WriteLine(String.Format("{0} {1}","Transform",mTramsform));
					}
					aStreamWriter.WriteLine("Columns "+mColumns.Length.ToString());
					for(int i=0;i<mColumns.Length;i++)
					{
						aStreamWriter.WriteLine("  "+mColumns[i].mName+" "+mColumns[i].mType);
					}
				}
				catch
				{
					return false;
				}

				return true;
			}
			
			/// <summary>
			/// Only "WindowsCyrillic", in any case, maps to code page 1251, and every other charset
			/// falls back to Encoding.Default. The result is used to read the .MID file and to
			/// write both the .MIF and the .MID.
			/// </summary>
			public Encoding GetEncoding()
			{
				if(String.Compare(mCharSet,"WindowsCyrillic",true)==0) 
					return Encoding.GetEncoding(1251);
				else return System.Text.Encoding.Default;
			}

			/// <summary>
			/// Consumes header lines until the "Data" keyword and returns true there, leaving the
			/// reader on the first line of the object section. Unknown keywords are skipped. It
			/// returns false when input ends before "Data", when the coordinate system is rejected,
			/// or on any exception, such as a keyword with no value or a number that does not
			/// parse.
			/// </summary>
			public bool Read(CommandReader aCommandReader)
			{
				try
				{
					string mLine=aCommandReader.ReadLine();
					while (mLine!=null)
					{
						mLine=mLine.Trim();
						if(mLine.Length<=0)
						{
							mLine=aCommandReader.ReadLine();
							continue;
						}

						// Empty entries are removed so that several spaces or tabs after a keyword
						// still leave its value in vParams[1].
						string[] vParams =mLine.Split(new Char[] {' ','\t','\n','\r'},StringSplitOptions.RemoveEmptyEntries);

						string vKey=vParams[0];

						// Header
						if(String.Compare(vKey,"Version",true)==0)
						{
							mVersion =vParams[1];
						}
						else if(String.Compare(vKey,"Charset", true)==0)
						{
							mCharSet =vParams[1].Trim('"');	// value needs to be parsed out of quotes
						}
						else if(String.Compare(vKey,"Delimiter", true)==0)
						{
							// The character between the quotes, which may be the tab or space that
							// the line was split on.
							mDelimiter=mLine.Substring(mLine.IndexOf('"')+1,1);
						}
						else if(String.Compare(vKey,"Unique", true)==0)
						{
							// Only the second token is parsed. "Unique 1,3" gives {1,3}, while
							// text after a further space is not part of the list.
							string[] vUnique=vParams[1].Split(new Char[] {','},StringSplitOptions.RemoveEmptyEntries);
							mUnique=new int[vUnique.Length];
							for(int i=0;i<mUnique.Length;i++)
							{
								mUnique[i]=int.Parse(vUnique[i]);
							}
						}
						else if(String.Compare(vKey,"Index", true)==0)
						{
							string[] vIndex=vParams[1].Split(new Char[] {','},StringSplitOptions.RemoveEmptyEntries);
							mIndex=new int[vIndex.Length];
							for(int i=0;i<mIndex.Length;i++)
							{
								mIndex[i]=int.Parse(vIndex[i]);
							}
						}
						else if(String.Compare(vKey,"CoordSys", true)==0)
						{
							// The keyword is removed case-sensitively and the rest is kept for
							// Save. The header is accepted only when the first four tokens from
							// Strings.Split are exactly "Earth", "Projection", "1" and "104",
							// compared case-sensitively.
							mCoordSys=mLine.Replace("CoordSys","").Trim();
							string[] vParemeters =Strings.Split(mCoordSys,new Char[] {',',' '});
							if(string.Compare(vParemeters[0],"Earth")!=0) return false;
							if(string.Compare(vParemeters[1],"Projection")!=0) return false;
							if(string.Compare(vParemeters[2],"1")!=0) return false;
							if(string.Compare(vParemeters[3],"104")!=0) return false;
						}
						else if(String.Compare(vKey,"Transform", true)==0)
						{
							mTramsform=mLine.Replace("Transform","").Trim();
						}
						else if(String.Compare(vKey,"Columns",true)==0)
						{
							// The count is followed by exactly that many lines of the form "name
							// type". The type is the rest of the line, so a type that contains
							// spaces keeps all its words.
							int vCount=int.Parse(vParams[1]);
							mColumns=new MIFColumn[vCount];
							for(int i=0;i<vCount;i++)
							{
								// Column lines are taken straight from the reader, without the
								// blank-line skipping of the outer loop.
								mLine=aCommandReader.ReadLine();
								MIFColumn vColumn=MIFColumn.Parse(mLine);
								mColumns[i]=vColumn;
							}
						}
						else if(string.Compare(vKey,"Data",true)==0)
						{
							return true;
						}

						mLine=aCommandReader.ReadLine();
					}
					// End of input without a "Data" line.
					return false;
				}
				catch
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Objects are kept in file order. The list position is the only link to the matching MID
		/// row.
		/// </summary>
		public class MIFData
		{
			ArrayList	mObjects;					// Объекты
			/// <summary>
			/// Set only by Read and SetMapSize, so adding or removing objects leaves it stale until
			/// SetMapSize is called again.
			/// </summary>
			SizeDouble	mMapSize;					// Размер всей карты
			/// <summary>
			/// Объекты
			/// </summary>
			public ArrayList Objects
			{
				get
				{
					return mObjects;
				}
			}
			/// <summary>
			/// Размер всей карты
			/// </summary>
			public SizeDouble MapSize
			{
				get
				{
					return mMapSize;
				}
			}
			/// <summary>
			/// Width and height of the bounding box of all objects. Objects spanning x 10..30 and y
			/// 5..8 give (20, 3). With no objects, MinValue minus MaxValue overflows to negative
			/// infinity.
			/// </summary>
			public void SetMapSize()
			{
				mMapSize=new SizeDouble(GetMaxX()-GetMinX(),GetMaxY()-GetMinY());
			}
			/// <summary>
			/// An index out of range returns null instead of throwing.
			/// </summary>
			public BaseObject this[int index]
			{
				get
				{
					if(0>index||index>=mObjects.Count) return null;
					else return mObjects[index] as BaseObject;
				}
			}
			/// <summary>
			/// Indices out of range are ignored, which lets MIFFile.Remove pass the -1 that IndexOf
			/// returns for an absent object.
			/// </summary>
			public void RemoveAt(int index)
			{
				if(index<0||index>mObjects.Count-1) return;
				mObjects.RemoveAt(index);
			}
			public void Remove(BaseObject obj)
			{
				mObjects.Remove(obj);
			}
			public MIFData()
			{
				mObjects=new ArrayList();
			}
			/// <summary>
			/// A linear scan over every object. When the list is empty it returns the starting
			/// value, and the other three extent methods do the same.
			/// </summary>
			public double GetMinX()
			{
				double r=double.MaxValue;
				for(int i=0;i<mObjects.Count;i++)
				{
					if((mObjects[i] as BaseObject).MinX<r)
						r=(mObjects[i] as BaseObject).MinX;
				}
				return r;
			}
			public double GetMinY()
			{
				double r=double.MaxValue;
				for(int i=0;i<mObjects.Count;i++)
				{
					if((mObjects[i] as BaseObject).MinY<r)
						r=(mObjects[i] as BaseObject).MinY;
				}
				return r;
			}
			public double GetMaxX()
			{
				double r=double.MinValue;
				for(int i=0;i<mObjects.Count;i++)
				{
					if((mObjects[i] as BaseObject).MaxX>r)
						r=(mObjects[i] as BaseObject).MaxX;
				}
				return r;
			}
			public double GetMaxY()
			{
				double r=double.MinValue;
				for(int i=0;i<mObjects.Count;i++)
				{
					if((mObjects[i] as BaseObject).MaxY>r)
						r=(mObjects[i] as BaseObject).MaxY;
				}
				return r;
			}
			public void Clear()
			{
				mObjects.Clear();
				// Also releases the list's spare capacity.
				mObjects.TrimToSize();
			}
			/// <summary>
			/// Serves as the boundary test for multi-line object blocks: a line ends the current
			/// block only when its first space-separated word is one of these keywords, "none"
			/// included.
			/// </summary>
			public static bool IsDataObject(string aString)
			{
				if(aString==null) return false;
				if(aString.Length<=0) return false;
				aString=aString.Split(new Char[] {' '})[0];
				if(	String.Compare(aString,"Point",true)!=0
					&&	String.Compare(aString,"Line",true)!=0
					&&	String.Compare(aString,"Pline",true)!=0
					&&	String.Compare(aString,"Region",true)!=0
					&&	String.Compare(aString,"Arc",true)!=0
					&&	String.Compare(aString,"Text",true)!=0
					&&	String.Compare(aString,"Rect",true)!=0
					&&	String.Compare(aString,"RoundRect",true)!=0
					&&	String.Compare(aString,"Ellipse",true)!=0
					&&	String.Compare(aString,"MultiPoint",true)!=0
					&&	String.Compare(aString,"Collection",true)!=0
					&&	String.Compare(aString,"none",true)!=0
					)
					return false; 
				else
					return true; 
			}
			/// <summary>
			/// One string per object, in list order.
			/// </summary>
			string[] ObjectsToStrings()
			{
				string[] r=new string[mObjects.Count];
				int i=0;
				foreach(BaseObject val in mObjects)
				{
					r[i]=val.ToString();
					i++;
				}
				return r;
			}
			/// <summary>
			/// Appends each following line to aLine, joined by CRLF, until a line whose first word
			/// is a data keyword, or until input ends. That line, or null, is handed back through
			/// line, so the caller's loop goes on without reading it again. Given "Pline 2", "1 2",
			/// "3 4", "Pen (1,2,0)", "Point 5 6", it returns the first four lines joined and sets
			/// line to "Point 5 6". Lines are not trimmed, so an indented keyword line stays inside
			/// the block.
			/// </summary>
			public string GetStrObject(CommandReader aCommandReader, string aLine, out string line)
			{
				StringBuilder sb=new StringBuilder(aLine);
				aLine=aCommandReader.ReadLine();
				while ((aLine!=null)&&(!IsDataObject(aLine)))
				{
					sb.Append("\r\n");
					sb.Append(aLine);
					aLine=aCommandReader.ReadLine();
				}
				line=aLine;
				return sb.ToString();
			}

			/// <summary>
			/// "Collection 2" sets the count to 2, and any other header length keeps 3. The count
			/// drops each time a newly read line starts with a data keyword. Reading stops at zero
			/// or at end of input, and the line that brought the count to zero is returned through
			/// line.
			/// </summary>
			string GetStrObjectCollection(CommandReader aCommandReader, string aLine, out string line)
			{
				StringBuilder sb=new StringBuilder(aLine);
				string[] vHeader=aLine.Split(new Char[] {' '});
				int vCount=3; 
				if(vHeader.Length==2) vCount=int.Parse(vHeader[1]);
				aLine=aCommandReader.ReadLine();
				while ((aLine!=null)&&(vCount>0))
				{
					sb.Append("\n\r");
					sb.Append(aLine);
					aLine=aCommandReader.ReadLine();
					if(IsDataObject(aLine)) vCount--;
				}
				line=aLine;
				return sb.ToString();
			}
			/// <summary>
			/// Attaches aMIDData[n-1] to the n-th object, so the MID rows must already be loaded in
			/// the same order. A missing row gives null Properties. Any keyword other than Point,
			/// Line, Pline, Region or none returns false, with the objects read so far kept. Only
			/// ApplicationException is caught here; other exceptions reach the caller.
			/// </summary>
			public bool Read(CommandReader aCommandReader,MIFFile.MIDData aMIDData)
			{
				try
				{
					Clear();

					string aLine;
					aLine=aCommandReader.ReadLine();

					while(aLine!=null)
					{
						aLine=aLine.Trim();
						if(aLine.Length<=0)
						{
							aLine=aCommandReader.ReadLine();
							continue;
						}

						string[] vParams = aLine.Split(new Char[] {' ','\t','\n','\r'});

						string vKey=vParams[0];

						if(String.Compare(vKey,"Point",true)==0)
						{
							MIFPoint vPoint=MIFPoint.Parse(GetStrObject(aCommandReader,aLine,out aLine));
							mObjects.Add(vPoint);
							vPoint.Properties=aMIDData[mObjects.Count-1];
						}
						else if(String.Compare(vKey,"Line",true)==0)
						{
							MIFLine vLine=MIFLine.Parse(GetStrObject(aCommandReader,aLine,out aLine));
							mObjects.Add(vLine);
							vLine.Properties=aMIDData[mObjects.Count-1];
						}
						else if(String.Compare(vKey,"Pline",true)==0)
						{
							MIFPolyLine vPolyLine=MIFPolyLine.Parse(GetStrObject(aCommandReader,aLine,out aLine));
							mObjects.Add(vPolyLine);
							vPolyLine.Properties=aMIDData[mObjects.Count-1];
						}
						else if(String.Compare(vKey,"Region",true)==0)
						{
							MIFRegion vRegion=MIFRegion.Parse(GetStrObject(aCommandReader,aLine,out aLine));
							mObjects.Add(vRegion);
							vRegion.Properties=aMIDData[mObjects.Count-1];
						}
						else if(String.Compare(vKey,"none",true)==0)
						{
							// A "none" object has no body lines, so the next line is read directly
							// instead of through GetStrObject.
							mObjects.Add(new MIFEmpty());
							(mObjects[mObjects.Count-1] as MIF.Primitives.BaseObject).Properties=aMIDData[mObjects.Count-1];
							aLine=aCommandReader.ReadLine();
						}
						else
						{
							return false;
						}
					}

					// The extent is computed only once all objects are loaded.
					mMapSize=new SizeDouble(GetMaxX()-GetMinX(),GetMaxY()-GetMinY());

					return true;
				}
				catch(ApplicationException vException)
				{
					MessageBox.Show(vException.Message);
					return false;
				}
			}
			/// <summary>
			/// Each object writes its own block after "Data" and a blank line. The first object
			/// that fails stops the save, leaving the output partly written.
			/// </summary>
			public bool Save(CommandWriter aStreamWriter)
			{
				aStreamWriter.WriteLine("Data");
				aStreamWriter.WriteLine("");
				foreach(BaseObject val in mObjects)
				{
					if(!val.Save(aStreamWriter)) return false;
				}
				return true;
			}

			/// <summary>
			/// The bitmap is cleared once, then each object draws onto the same bitmap itself. A
			/// failing object stops the loop, leaving a partial picture.
			/// </summary>
			public bool Draw(Bitmap aBitmap)
			{
				using (Graphics gx=Graphics.FromImage(aBitmap))
				{
					gx.Clear(Color.White);

					for(int i=0;i<Objects.Count;i++)
					if(!(Objects[i] as BaseObject).Draw(aBitmap)) return false;
					return true;
				}
			}
		}

		/// <summary>
		/// Rows are kept parallel to MIFData's objects, and row i holds the attributes of object i.
		/// </summary>
		public class MIDData
		{
			public	ObjectColumns_S		mRows;						
			public MIDData()
			{
				mRows=new ObjectColumns_S();
			}
			public ObjectColumns this[int index]
			{
				get
				{
					// Only the upper bound is checked. An index at or past the end returns null.
					if(!(index<mRows.Count)) return null;
					else return mRows[index] as ObjectColumns;
				}
			}
			public void RemoveAt(int index)
			{
				if(index<0||index>mRows.Count-1) return;
				mRows.RemoveAt(index);
			}
			public void Remove(ObjectColumns obj)
			{
				mRows.Remove(obj);
			}
			public void Clear()
			{
				mRows.Clear();
			}
			/// <summary>
			/// Each row is written as one line, its fields joined by the first character of the
			/// header delimiter, in the header's encoding. An empty delimiter makes
			/// ToCharArray()[0] throw inside the try, which gives false. An exception while opening
			/// the file is outside the try and reaches the caller.
			/// </summary>
			public bool Save(string aFileName, MIFHeader aHeader)
			{
				using (CommandWriter stream=new CommandWriter(aFileName, aHeader.GetEncoding()))
				{
					try
					{
						foreach(ObjectColumns val in mRows)
						{
							stream.WriteLine(val.ConvertToString(aHeader.mDelimiter.ToCharArray()[0]));
						}
						return true;
					}
					catch
					{
						return false;
					}
				}
			}
		}

		/// <summary>
		/// The three file names are readonly, so Save() always writes to the constructor path even
		/// after SaveAs.
		/// </summary>
		public readonly string mMifFileName;
		public readonly string mMidFileName;
		public readonly string mGpsFileName;

		public MIFHeader mMIFHeader;
		public MIFData mMIFData;
		public MIDData mMIDData;

		/// <summary>
		/// Passes straight to MIFData's indexer, so an index out of range gives null.
		/// </summary>
		public BaseObject this[int index]
		{
			get
			{
				return this.mMIFData[index];
			}
		}

		public MIFFile(string aFileName)
		{
			mMIFHeader=new MIFHeader();
			mMIFData=new MIFData();
			mMIDData=new MIDData();
			mMifFileName=aFileName;
			// For example, "roads.mif" gives "roads.MID" and, on the next line, "roads.GPS".
			mMidFileName=Path.ChangeExtension(aFileName,".MID");
			mGpsFileName=Path.ChangeExtension(aFileName,".GPS");
		}

		/// <summary>
		/// Overwrites the file in ASCII. Each non-empty raw string is written as "index. text",
		/// where index is the object's position, so an object at position 3 with two strings gives
		/// two lines starting "3. ". Characters outside ASCII are written as '?'. Any exception
		/// gives false.
		/// </summary>
		private bool SaveGPS(string aFileName)
		{
			try
			{
				using(StreamWriter vStreamWriter=new StreamWriter(aFileName,false,Encoding.ASCII))
				{
					for(int i=0; i<mMIFData.Objects.Count; i++)
					{
						for(int j=0; j<(mMIFData.Objects[i] as BaseObject).GPSRawStrings.Count; j++)
						{
							if(Strings.IsNullOrEmpty((mMIFData.Objects[i] as BaseObject).GPSRawStrings[j] as string))continue;

							vStreamWriter.WriteLine(string.Format("{0}. {1}",i,(mMIFData.Objects[i] as BaseObject).GPSRawStrings[j]));
						}
					}
				}
			}
			catch
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Appends the object and a new row with one empty-valued column per header column, so
		/// object and row indices stay equal. Properties is assigned before the columns are added,
		/// but it is the same instance, so the object still ends up with all of them.
		/// </summary>
		public void AddObject(BaseObject aObject)
		{
			mMIFData.Objects.Add(aObject);
			ObjectColumns vObj=new ObjectColumns(1);
			aObject.Properties=vObj;

			for(int i=0; i<mMIFHeader.mColumns.Length; i++)
				vObj.Add(new ObjectColumn(mMIFHeader.mColumns[i].mName,"",mMIFHeader.mColumns[i].mType));

			mMIDData.mRows.Add(vObj);
		}

		/// <summary>
		/// MapTrans must already be initialised, through DrawInit, to convert the pixel. Only the
		/// new point is drawn on the existing image, without redrawing the others, and Invalidate
		/// makes the box repaint.
		/// </summary>
		public void DrawPoint(Styles aStyle, Point aMouseDownPoint, PictureBox aPictureBox,string aGPSRawString)
		{
			PointDouble vPoint=MapTrans.GetDegree(aMouseDownPoint);

			MIFSymbol vSymbol=new MIFSymbol(aStyle.SymbolID,0,aStyle.SymbolSize);

			MIFPoint vP=new MIFPoint(vPoint.X,vPoint.Y,vSymbol);
			vP.GPSRawStrings.Add(aGPSRawString);
			AddObject(vP);

			vP.Draw(aPictureBox.Image as Bitmap);

			aPictureBox.Invalidate();
		}

		/// <summary>
		/// Both pixel ends become degrees. The pen takes width and colour from the style and the
		/// default pattern, and the caller's GPS strings are copied into the new line.
		/// </summary>
		public void DrawLine(Styles aStyle, Point aMouseDownPoint1, Point aMouseDownPoint2,
			PictureBox aPictureBox, ArrayList aGpsRawStrings)
		{
			PointDouble vPoint=MapTrans.GetDegree(aMouseDownPoint1);

			MIFNode vNode=new MIFNode(vPoint.X,vPoint.Y,true);

			vPoint=MapTrans.GetDegree(aMouseDownPoint2);

			MIFNode vNode1=new MIFNode(vPoint.X,vPoint.Y,true);
			
			MIFPen vPen=new MIFPen(aStyle.LineWidth,Defaults.Pen_pattern,aStyle.LineColor);

			MIFLine vL=new MIFLine(vNode,vNode1,vPen);
			vL.GPSRawStrings.AddRange(aGpsRawStrings);
			AddObject(vL);

			vL.Draw(aPictureBox.Image as Bitmap);

			aPictureBox.Invalidate();
		}

		/// <summary>
		/// Each pixel point is converted to a degree node and all nodes go into one polyline
		/// section with pattern 0. The section's pen must be set before the polyline is built,
		/// because the constructor reads vMIFSection.MIFPen.
		/// </summary>
		public void DrawPLine(ArrayList aPoints, int aWidth, int aColor, PictureBox aPictureBox)
		{
			ArrayList vNodes=new ArrayList(aPoints.Count);

			for(int i=0; i<aPoints.Count; i++)
			{
				vNodes.Add(new MIFNode(MapTrans.GetDegree((Point)aPoints[i]).X,MapTrans.GetDegree((Point)aPoints[i]).Y,true));
			}
			MIFSection vMIFSection=new MIFSection(vNodes,SectionType.PolyLine,null,null);
			ArrayList vMIFSections=new ArrayList(1);
			vMIFSections.Add(vMIFSection);
			vMIFSection.MIFPen=new MIFPen(aWidth,0,aColor);

			MIFPolyLine vMIFPolyLine=new MIFPolyLine(false,vMIFSection.MIFPen,vMIFSections);
			AddObject(vMIFPolyLine);
			vMIFPolyLine.Draw(aPictureBox.Image as Bitmap);
			
			aPictureBox.Invalidate();
		}

		/// <summary>
		/// Clears the caller's list, gathers every object within the select distance of the click,
		/// and lets the chooser pick one. Nothing changes unless Run returns true and e is a left
		/// click. The picked object's selection is toggled, and the first other selected object
		/// found is cleared and redrawn, so one selection is kept. The caller's list ends with the
		/// picked object only if it is now selected.
		/// </summary>
		public void Select(Point aMouseDownPoint,MouseEventArgs e, KeyEventArgs k,PictureBox aPictureBox,
			ArrayList aSelectedObjects)
		{
			aSelectedObjects.Clear();
			PointDouble vPoint=MapTrans.GetDegree(aMouseDownPoint);

			object vSelectedObject=null;
			ArrayList vSelectedObjectsList=new ArrayList();
			for(int i=0;i<mMIFData.Objects.Count;i++)
			{
				BaseObject vObj=mMIFData.Objects[i] as BaseObject;
				if(vObj.DoSelect(vPoint.X,vPoint.Y,Defaults.DistToObjectToSelectInPixels))
				{
					vSelectedObjectsList.Add(vObj);
				}
			}
			if(global::MIFFile.frmChooseSelectedObject.Run(vSelectedObjectsList,ref vSelectedObject))
			{
				if(e!=null)
				{
					if(e.Button==MouseButtons.Left)
					{
						(vSelectedObject as BaseObject).IsSelected = !(vSelectedObject as BaseObject).IsSelected;
						(vSelectedObject as BaseObject).Draw(aPictureBox.Image as Bitmap);

						// Если объект не выбранный, сбросить отметку
						for(int i=0;i<mMIFData.Objects.Count;i++)
						{
							if(!mMIFData[i].IsSelected) continue;
							if(mMIFData[i].Equals(vSelectedObject)) continue;

							mMIFData[i].IsSelected=false;
							mMIFData[i].Draw(aPictureBox.Image as Bitmap);
							break;
						}

						if((vSelectedObject as BaseObject).IsSelected) aSelectedObjects.Add(vSelectedObject);

						(vSelectedObject as BaseObject).Draw(aPictureBox.Image as Bitmap);
						aPictureBox.Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// The offset is the difference of the two points in degrees. For example, (10,5) to (12,9)
		/// gives (2,4). MapTrans.Move applies it, then everything is redrawn.
		/// </summary>
		public void Move(Point aMousePoint1, Point aMousePoint2,PictureBox aPictureBox)
		{
			PointDouble vPoint1=MapTrans.GetDegree(aMousePoint1);
			PointDouble vPoint=MapTrans.GetDegree(aMousePoint2);

			PointDouble vPoint2=new PointDouble(vPoint.X-vPoint1.X,vPoint.Y-vPoint1.Y);
			
			MapTrans.Move(vPoint2);

			Draw(aPictureBox.Image as Bitmap);

			aPictureBox.Invalidate();
		}

		/// <summary>
		/// The factor and the cursor position in degrees go to MapTrans.Zoom, followed by a full
		/// redraw.
		/// </summary>
		public void Zoom(int aKoef, Point aMousePoint, PictureBox aPictureBox)
		{
			PointDouble vPoint=MapTrans.GetDegree(aMousePoint);
			MapTrans.Zoom(aKoef,vPoint);

			Draw(aPictureBox.Image as Bitmap);

			aPictureBox.Invalidate();
		}
		
		/// <summary>
		/// Centres the view on the middle of the data extent, so x 10..30 gives a centre x of 20.
		/// It relies on MapSize, which is set only by Read or SetMapSize. It returns false for a
		/// missing box or image, or when MapTrans stays uninitialised.
		/// </summary>
		public bool DrawInit(PictureBox aPictureBox)
		{
			if(aPictureBox==null) return false;
			if(aPictureBox.Image==null) return false;

			MapTrans.Init(new PointDouble(mMIFData.GetMinX()+(mMIFData.GetMaxX()-mMIFData.GetMinX())/2,mMIFData.GetMinY()+(mMIFData.GetMaxY()-mMIFData.GetMinY())/2),
				mMIFData.MapSize,aPictureBox.Image.Size);
			if(!MapTrans.IsInit) return false;

			Draw(aPictureBox.Image as Bitmap);
			aPictureBox.Invalidate();
			return true;
		}

		/// <summary>
		/// Both lists are emptied together to keep their indices parallel.
		/// </summary>
		public void Clear()
		{   
			mMIDData.Clear();
			mMIFData.Clear();
		}

		/// <summary>
		/// The header is read with Encoding.Default, and the .MID is then opened with the header's
		/// encoding. For each supported object one MID line is read. When the MID file has run out,
		/// a row of header defaults is used instead, so every object gets Properties. Other data
		/// keywords, such as Text or Arc, are consumed with their MID line and never stored, which
		/// keeps later indices aligned. An unknown keyword returns false with part of the data
		/// loaded. An exception is shown in a message box and gives false.
		/// </summary>
		public bool Read()
		{
			try
			{
				using (CommandReader vCommandReaderMIF=new CommandReader(mMifFileName, System.Text.Encoding.Default))
				{
					if (!mMIFHeader.Read(vCommandReaderMIF)) return false;

					using (CommandReader vCommandReaderMID=new CommandReader(mMidFileName, mMIFHeader.GetEncoding()))
					{
						// Cleared only after a header is accepted, so a rejected file leaves
						// earlier data in place.
						Clear();

						string vLine;
						vLine=vCommandReaderMIF.ReadLine();
						while(vLine!=null)
						{
							vLine=vLine.Trim();
							if(vLine.Length<=0)
							{
								vLine=vCommandReaderMIF.ReadLine();
								continue;
							}

							string[] vParams = vLine.Split(new Char[] {' ','\t','\n','\r'});

							string vKey=vParams[0];

							if(String.Compare(vKey,"Point",true)==0)
							{
								MIFPoint vPoint=MIFPoint.Parse(mMIFData.GetStrObject(vCommandReaderMIF,vLine,out vLine));
								mMIFData.Objects.Add(vPoint);
								string vR=vCommandReaderMID.ReadLine();
								ObjectColumns vObjCol;
								if(vR==null)
								{
									vObjCol=new ObjectColumns(mMIFHeader.mColumns.Length);
									vObjCol.InitFromHeader(mMIFHeader);
								}
								else vObjCol=ObjectColumns.Parse(vR,mMIFHeader);
								mMIDData.mRows.Add(vObjCol);
								vPoint.Properties=mMIDData[mMIFData.Objects.Count-1];
							}
							else if(String.Compare(vKey,"Line",true)==0)
							{
								MIFLine vLine2=MIFLine.Parse(mMIFData.GetStrObject(vCommandReaderMIF,vLine,out vLine));
								mMIFData.Objects.Add(vLine2);
								string vR=vCommandReaderMID.ReadLine();
								ObjectColumns vObjCol;
								if(vR==null)
								{
									vObjCol=new ObjectColumns(mMIFHeader.mColumns.Length);
									vObjCol.InitFromHeader(mMIFHeader);
								}
								else vObjCol=ObjectColumns.Parse(vR,mMIFHeader);
								mMIDData.mRows.Add(vObjCol);
								vLine2.Properties=mMIDData[mMIFData.Objects.Count-1];
							}
							else if(String.Compare(vKey,"Pline",true)==0)
							{
								MIFPolyLine vPolyLine=MIFPolyLine.Parse(mMIFData.GetStrObject(vCommandReaderMIF,vLine,out vLine));
								mMIFData.Objects.Add(vPolyLine);
								string vR=vCommandReaderMID.ReadLine();
								ObjectColumns vObjCol;
								if(vR==null)
								{
									vObjCol=new ObjectColumns(mMIFHeader.mColumns.Length);
									vObjCol.InitFromHeader(mMIFHeader);
								}
								else vObjCol=ObjectColumns.Parse(vR,mMIFHeader);
								mMIDData.mRows.Add(vObjCol);
								vPolyLine.Properties=mMIDData[mMIFData.Objects.Count-1];
							}
							else if(String.Compare(vKey,"Region",true)==0)
							{
								MIFRegion vRegion=MIFRegion.Parse(mMIFData.GetStrObject(vCommandReaderMIF,vLine,out vLine));
								mMIFData.Objects.Add(vRegion);
								string vR=vCommandReaderMID.ReadLine();
								ObjectColumns vObjCol;
								if(vR==null)
								{
									vObjCol=new ObjectColumns(mMIFHeader.mColumns.Length);
									vObjCol.InitFromHeader(mMIFHeader);
								}
								else vObjCol=ObjectColumns.Parse(vR,mMIFHeader);
								mMIDData.mRows.Add(vObjCol);
								vRegion.Properties=mMIDData[mMIFData.Objects.Count-1];
							}
							else if(String.Compare(vKey,"none",true)==0)
							{
								MIFEmpty vEmpty=new MIFEmpty();
								mMIFData.Objects.Add(vEmpty);
								// A "none" object has no body lines, so the next MIF line is read
								// directly.
								vLine=vCommandReaderMIF.ReadLine();
								string vR=vCommandReaderMID.ReadLine();
								ObjectColumns vObjCol;
								if(vR==null)
								{
									vObjCol=new ObjectColumns(mMIFHeader.mColumns.Length);
									vObjCol.InitFromHeader(mMIFHeader);
								}
								else vObjCol=ObjectColumns.Parse(vR,mMIFHeader);
								mMIDData.mRows.Add(vObjCol);
								vEmpty.Properties=mMIDData[mMIFData.Objects.Count-1];
							}
							else if(MIFData.IsDataObject(vKey))
							{
								// The block and its MID line are read and dropped so the next
								// object pairs with the right row.
								mMIFData.GetStrObject(vCommandReaderMIF,vLine,out vLine);
								vCommandReaderMID.ReadLine();
							}
							else
							{
								return false;
							}
						}
					}
				}
				// The extent is recomputed only when the whole file has been read.
				mMIFData.SetMapSize();
				return true;
			}
			catch(Exception vException)
			{
				MessageBox.Show(vException.Message);
				return false;
			}
		}

		/// <summary>
		/// Writes the header and data to aFileName, then the .MID and .GPS beside it. The first
		/// step that fails returns false and leaves the files written so far. The MIF writer is
		/// released by the using block on every path.
		/// </summary>
		bool Save(string aFileName)
		{
			CommandWriter vCommandWriterMIF=new CommandWriter(aFileName,mMIFHeader.GetEncoding());

			using (vCommandWriterMIF)
			{
				if(!mMIFHeader.Save(vCommandWriterMIF)) return false;
				if(!mMIFData.Save(vCommandWriterMIF)) return false;

				if(!mMIDData.Save(Path.ChangeExtension(aFileName,".MID"),mMIFHeader)) return false;

				if(!SaveGPS(Path.ChangeExtension(aFileName,".GPS")))return false;

			}
			return true;
		}

		/// <summary>
		/// The stored file names are unchanged, so a later Save() writes to the original path
		/// again.
		/// </summary>
		public bool SaveAs(string aFileName)
		{
			return Save(aFileName);
		}

		public bool Save()
		{
			return Save(mMifFileName);
		}

		public bool Draw(Bitmap aBitmap)
		{
			if(aBitmap==null) return false;
			return mMIFData.Draw(aBitmap);
		}

		/// <summary>
		/// Both methods ignore an index out of range, so a bad index changes neither list.
		/// </summary>
		public void RemoveAt(int index)
		{
			mMIDData.RemoveAt(index);
			mMIFData.RemoveAt(index);
		}

		/// <summary>
		/// The index is taken before removal because the object cannot be found afterwards. An
		/// absent object gives -1, which both lists ignore.
		/// </summary>
		public void Remove(BaseObject obj)
		{
			int vIndex=mMIFData.Objects.IndexOf(obj);
			mMIFData.Remove(obj);
			mMIDData.RemoveAt(vIndex);
		}

		/// <summary>
		/// Each index is looked up after the earlier removals, so it stays correct as the lists
		/// shrink. Objects not in the data give -1 and are skipped by both RemoveAt calls.
		/// </summary>
		public void Remove(ArrayList aBaseObjects)
		{
			if(aBaseObjects==null) return;
			for(int i=0;i<aBaseObjects.Count;i++)
			{
				BaseObject o=aBaseObjects[i] as BaseObject;
				int vindex=mMIFData.Objects.IndexOf(o);
				mMIFData.RemoveAt(vindex);
				mMIDData.RemoveAt(vindex);
			}
		}

		/// <summary>
		/// The position is also the index of the object's MID row.
		/// </summary>
		public int IndexOf(BaseObject obj)
		{
			return mMIFData.Objects.IndexOf(obj);
		}
	}
}
