/*
 * A Windows Forms control that paints nested circles with a ring of tube circles, each holding a
 * grid of up to 12 coloured dots, and records which tube a left click lands in. Setting FiberCount
 * (clamped to 1..144) derives the tube count at 12 dots per tube, rounded up, and the dot count of
 * a partial last tube. DrawType sets the angle between tubes. OnSizeChanged recomputes every
 * diameter through ReCalcSize. OnPaint hands its Graphics to Draw, which moves the origin to the
 * centre and rotates it once per tube, filling colours from the BrushFactory by 1-based index.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ElleRa.Controls
{
	/// <summary>
	/// FiberControl 的摘要说明。
	/// </summary>
	public class FiberControl : System.Windows.Forms.Control
	{
		/// <summary>
		/// 组件项目draw类型的枚举
		/// </summary>
		public enum DrawTypes
		{
			NEverage,//自然分组
			TwelveAverage//平均分12组
		}

		/// <summary>
		/// Subtracted from the smaller client side to give the outermost diameter, which leaves a
		/// 5-pixel margin on each side.
		/// </summary>
		private const int step_of_outline = 10;//outline的step

		/// <summary>
		/// Serves as both sin and cos of 45 degrees, placing the dot grid's corner on the inner
		/// circle's 45-degree point.
		/// </summary>
		private const float sin45 = 0.707106f;//sin45度-cos45度=0.707106
        
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;

		/// <summary>
		/// Holds the 0-based index of the tube hit by the last left click, or -1 when no tube was
		/// hit.
		/// </summary>
		private int clickindex = -1;
		/// <summary>
		/// TubeNumber is the count of tubes; LastNumber is the dot count of the last tube, 0 when
		/// FiberCount is a multiple of 12.
		/// </summary>
		private int TubeNumber, LastNumber;
		private int fibercount;
		/// <summary>
		/// Layout sizes filled by ReCalcSize; tx and ty are per-tube scratch values used in Draw.
		/// </summary>
		private float outlineDia, outDia, ImportantOutDia, ImportantInDia, frpDia,tubeRadius,step,r,SmallW,SmallH,tubeDistance,tx,ty;
		/// <summary>
		/// Degrees between neighbouring tubes; 30 is 360/12.
		/// </summary>
		private float angle = 30;
		/// <summary>
		/// Set at the start of each OnPaint and used by Draw only during that paint.
		/// </summary>
		private Graphics gClient;
		private System.Drawing.Point ClickPoint;
		private DrawTypes drawType = DrawTypes.NEverage;
		/// <summary>
		/// Outlines the twelve placeholder slots in TwelveAverage mode; the constructors make it
		/// dashed, and Dispose releases it.
		/// </summary>
		private System.Drawing.Pen DashPen = new Pen(Brushes.Black);
		private BrushFactory bf = new BrushFactory();//笔刷工厂
		/// <summary>
		/// 释放所有正在使用的资源。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
                components.Dispose();
			}
			// The control owns DashPen, so it is released only on an explicit dispose, not from
			// the finalizer path.
			if(disposing)
				DashPen.Dispose();

            base.Dispose(disposing);
		}

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
		/// <summary>
		/// 设置和获取元奖的brush工厂
		/// </summary>
		public BrushFactory BrushFactory
		{
			set
			{
				// Draw asks this factory for every brush on each paint, so a new factory shows on
				// the next repaint; setting it does not repaint by itself.
				bf = value;
			}
			get
			{
				return bf;
			}
		}
		/// <summary>
		/// 得到被击中的序号 ,如果没有从序号1开始代表第1个项目
		/// </summary>
		public int ClickedIndex
		{
			get
			{
				// A right click leaves this value unchanged.
				return clickindex;
			}
		}
		/// <summary>
		/// 获得或设置图形项目的个数,最小为1,最大为144
		/// </summary>
		public int FiberCount
		{
			get
			{
				return fibercount;
			}
			set
			{
				// Clamping means 0 or negative values give 1, and 200 gives 144, which is 12 full
				// tubes.
				if(value>144)
					value=144;

				if(value<1)
					value=1;

				fibercount=value;

				// Example: 30 gives LastNumber 6 and TubeNumber 3, with angle 120 in NEverage; 24
				// gives LastNumber 0 and TubeNumber 2.
				LastNumber=fibercount%12;
				TubeNumber=LastNumber>0?fibercount/12+1:fibercount/12;
				if(drawType==DrawTypes.TwelveAverage)
					angle=30;
				else
					angle=360f/TubeNumber;

				Refresh();
			}
		}
		/// <summary>
		/// 获得或设置图形类型项目图形为两种,DrawTypes.NEaverage为自然项目排序,与颜色标准中不分组完全相符,
		/// 而DrawTypes.TwelveAverage则不管有多少芯子平均划分为12 份.
		/// </summary>
		public DrawTypes DrawType
		{
			set
			{
				drawType=value;
				// TwelveAverage always spaces tubes 30 degrees apart, so fewer than 12 tubes leave
				// the remaining slots empty. NEverage spreads the actual tubes evenly around the
				// full circle.
				if(value==DrawTypes.TwelveAverage)
					angle=30;
				else
					angle=360f/TubeNumber;
				Refresh();
			}

			get
			{
				return drawType;
			}

		}

        public FiberControl(int fc)
        {
            // 该调用是 Windows.Forms 窗体设计器所必需的。
            InitializeComponent();

            // This runs the FiberCount setter, and its Refresh, before the click handler is
            // attached and before any size has been calculated.
            this.FiberCount = fc;
            this.MouseClick += new MouseEventHandler(FiberControl_MouseClick);
            this.DashPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
        }

        public FiberControl()//默认的12芯纤芯
        {
            // 该调用是 Windows.Forms 窗体设计器所必需的。
            InitializeComponent();

            this.FiberCount=12;
            this.MouseClick+=new System.Windows.Forms.MouseEventHandler(this.FiberControl_MouseClick);
            this.DashPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
        }

		/// <summary>
		/// 点击事件,设置clickindex值
		/// </summary>
		private void FiberControl_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Tests each tube in order against a circle of radius r, which is the white inner
			// circle concentric with the tube, centred where getPointByAlpha puts the tube; the
			// first hit wins.
			if(e.Button==MouseButtons.Left)
			{
				ClickPoint=e.Location;								   
				for(int i=0;i<TubeNumber;i++)
				{
					if(FiberCount>0&&isIn(e.Location,getPointByAlpha(i),r))
					{
						clickindex=i;//记录下击中的编号
						return;
					}
				}
				clickindex=-1;//表示什么都没有点到
			}
			else
                ClickPoint = default(Point);
		}


		protected override void OnPaint(PaintEventArgs pe)
		{
			gClient=pe.Graphics;
			gClient.SmoothingMode=System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			Draw();
			// Paint handlers draw on top, in client coordinates again.
			gClient.ResetTransform();
			base.OnPaint(pe);
		}
		protected override void OnSizeChanged(EventArgs e)
		{
			// Sizes must be recalculated before Refresh, or the repaint would use the old
			// dimensions.
			ReCalcSize();
			Refresh();
			base.OnSizeChanged(e);
		}
		/// <summary>
		/// 进行画图操作
		/// </summary>
		private void Draw()
		{
			// The circles are filled from largest to smallest, each covering the centre of the one
			// before, which leaves visible rings. frpDia is the innermost disc.
			gClient.FillEllipse(Brushes.Gray,getRect(outlineDia));
			gClient.DrawEllipse(Pens.Black,getRect(outlineDia));
			gClient.FillEllipse(Brushes.LightBlue,getRect(outDia));
			gClient.DrawEllipse(Pens.Black,getRect(outDia));
			gClient.FillEllipse(Brushes.White,getRect(ImportantOutDia));
			gClient.DrawEllipse(Pens.Black,getRect(ImportantOutDia));
			gClient.FillEllipse(Brushes.Gray,getRect(ImportantInDia));
			gClient.DrawEllipse(Pens.Black,getRect(ImportantInDia));
			gClient.FillEllipse(Brushes.White,getRect(frpDia));
			gClient.DrawEllipse(Pens.Black,getRect(frpDia));
			
			
			// Integer division on odd sizes puts the origin half a pixel left of or above the true
			// centre. Every tube is drawn at the top of the circle in these coordinates and
			// reaches its place through rotation.
			gClient.TranslateTransform(ClientRectangle.Width/2,ClientRectangle.Height/2);//把原点平移到中心
			// One pen outlines every fibre dot of this paint.
			Pen dotPen=new Pen(Brushes.Black,SmallW/2.5f);

			// This mode makes two passes. The first draws all 12 slots with dashed outlines; the
			// second draws the TubeNumber real tubes over them with solid outlines and their dots,
			// so unused slots stay dashed.
			if(drawType==DrawTypes.TwelveAverage)//如果是平均12芯模式
			{
				#region 平均12芯
				//先画半截
				for(int i=0;i<12;i++)
				{

					
					// Rotations accumulate on the transform, so tube i ends up i*angle degrees
					// clockwise from the top.
					if(i>0)
						gClient.RotateTransform(angle);
					
					//画两个内部圆
					//大的半圆				
					gClient.FillEllipse(bf.GetBrush(i+1),new RectangleF(-tubeRadius,-ImportantOutDia/2.0f,2*tubeRadius,2*tubeRadius));

					gClient.DrawEllipse(DashPen,new RectangleF(-tubeRadius,-ImportantOutDia/2.0f,2*tubeRadius,2*tubeRadius));
					gClient.FillEllipse(Brushes.White,new RectangleF(-tubeRadius+step,-ImportantOutDia/2.0f+step,2*r,2*r));
					gClient.DrawEllipse(DashPen,new RectangleF(-tubeRadius+step,-ImportantOutDia/2.0f+step,2*r,2*r));
				}
				// After 11 rotations the transform sits at 330 degrees. Resetting it and
				// translating again makes the second pass start at the top.
				gClient.ResetTransform();//大圆圈画完了，里面的要画过

				gClient.TranslateTransform(ClientRectangle.Width/2,ClientRectangle.Height/2);//把原点平移到中心
				//在画点
				for(int i=0;i<TubeNumber;i++)
				{
					
					if(i>0)
						gClient.RotateTransform(angle);
					
					//画两个内部圆
					//大的半圆				
					gClient.FillEllipse(bf.GetBrush(i+1),new RectangleF(-tubeRadius,-ImportantOutDia/2.0f,2*tubeRadius,2*tubeRadius));

					gClient.DrawEllipse(Pens.Black,new RectangleF(-tubeRadius,-ImportantOutDia/2.0f,2*tubeRadius,2*tubeRadius));
					gClient.FillEllipse(Brushes.White,new RectangleF(-tubeRadius+step,-ImportantOutDia/2.0f+step,2*r,2*r));
					gClient.DrawEllipse(Pens.Black,new RectangleF(-tubeRadius+step,-ImportantOutDia/2.0f+step,2*r,2*r));
					
					// The inner circle's centre lies at x 0 here, so tx is -r*sin45 and ty is that
					// centre's y minus r*sin45, the inner circle's upper-left 45-degree point.
					// From there, 4 columns of SmallW and 3 rows of SmallH fill the square
					// inscribed in the inner circle.
					tx=-tubeRadius+step+r-r*sin45;
					ty=-ImportantOutDia/2.0f+step+r-r*sin45;

					// Example: with 30 fibres the third tube draws 6 dots, 4 in the first row and
					// 2 in the second (j/4 picks the row, j%4 the column).
					if(i==TubeNumber-1&&LastNumber!=0)//如果是最后一组，并且不够12条
					{
						for(int j=0;j<LastNumber;j++)
						{
							gClient.FillEllipse(bf.GetBrush(j+1),new RectangleF(tx+SmallW*(j%4),ty+SmallH*(j/4),SmallW,SmallW));															
							gClient.DrawEllipse(dotPen,new RectangleF(tx+SmallW*(j%4),ty+SmallH*(j/4),SmallW,SmallW));															
						}
					}	
					else//画通常数目的圆点
					{
						for(int j=0;j<12;j++)
						{
							gClient.FillEllipse(bf.GetBrush(j+1),new RectangleF(tx+SmallW*(j%4),ty+SmallH*(j/4),SmallW,SmallW));	
							gClient.DrawEllipse(dotPen,new RectangleF(tx+SmallW*(j%4),ty+SmallH*(j/4),SmallW,SmallW));															
						}
					}

				}
				#endregion
			}
			else//一般模式画图
			{
				#region 一般模式
				// Same per-tube drawing as the second pass above, with angle set to 360/TubeNumber
				// so the tubes cover the whole circle.
				for(int i=0;i<TubeNumber;i++)
				{
					
					if(i>0)
						gClient.RotateTransform(angle);
					
					//画两个内部圆
					//大的半圆				
					gClient.FillEllipse(bf.GetBrush(i+1),new RectangleF(-tubeRadius,-ImportantOutDia/2.0f,2*tubeRadius,2*tubeRadius));

					gClient.DrawEllipse(Pens.Black,new RectangleF(-tubeRadius,-ImportantOutDia/2.0f,2*tubeRadius,2*tubeRadius));
					//填充小圆
					gClient.FillEllipse(Brushes.White,new RectangleF(-tubeRadius+step,-ImportantOutDia/2.0f+step,2*r,2*r));
					gClient.DrawEllipse(Pens.Black,new RectangleF(-tubeRadius+step,-ImportantOutDia/2.0f+step,2*r,2*r));
                    
					tx=-tubeRadius+step+r-r*sin45;
					ty=-ImportantOutDia/2.0f+step+r-r*sin45;
					//用小圆画点
					if(i==TubeNumber-1&&LastNumber!=0)//如果是最后一组，并且不够12条
					{
						for(int j=0;j<LastNumber;j++)
						{
							gClient.FillEllipse(bf.GetBrush(j+1),new RectangleF(tx+SmallW*(j%4),ty+SmallH*(j/4),SmallW,SmallW));															
							gClient.DrawEllipse(dotPen,new RectangleF(tx+SmallW*(j%4),ty+SmallH*(j/4),SmallW,SmallW));															
						}
					}	
					else//画通常数目的圆点
					{
						for(int j=0;j<12;j++)
						{
							gClient.FillEllipse(bf.GetBrush(j+1),new RectangleF(tx+SmallW*(j%4),ty+SmallH*(j/4),SmallW,SmallW));	
							gClient.DrawEllipse(dotPen,new RectangleF(tx+SmallW*(j%4),ty+SmallH*(j/4),SmallW,SmallW));															
						}
					}
				      
				}
				#endregion
			}			
			// The pen is created for each paint and released here; an exception inside Draw would
			// skip this line.
			dotPen.Dispose();
		}
		/// <summary>
		/// 得到绘制小圆的坐标
		/// </summary>
		private PointF getPointByAlpha(int i)
		{
			// Matches Draw's rotation: angle 0 is straight up, and positive angles turn clockwise
			// on screen because y grows downward.
			return new PointF(ClientRectangle.Width/2+(float)(tubeDistance*Math.Sin(i*angle*Math.PI/180)),ClientRectangle.Height/2-(float)(tubeDistance*Math.Cos(i*angle*Math.PI/180)));
		}
		/// <summary>
		/// 重算尺寸
		/// </summary>
		private void ReCalcSize()
		{
			// Example: a 310×400 client area gives outlineDia 300, outDia 200, ImportantOutDia
			// about 186.7, ImportantInDia about 108.9, tubeRadius about 19.4, step about 3.2, r about
			// 16.2, SmallW about 5.7 and SmallH about 7.6.
			outlineDia=ClientRectangle.Width<ClientRectangle.Height?ClientRectangle.Width-step_of_outline:ClientRectangle.Height-step_of_outline;
			// Each diameter is a fixed fraction of the one before: outDia is 2/3 of outlineDia,
			// ImportantOutDia 14/15 of outDia, ImportantInDia 7/12 of ImportantOutDia, and frpDia
			// half of that.
			outDia=outlineDia-outlineDia/3.0f;
			ImportantOutDia=outDia-outDia/15;
			ImportantInDia=(float)(ImportantOutDia-ImportantOutDia/2.4);
			frpDia=ImportantInDia/2.0F;
			// tubeRadius is half the width of the ring between ImportantInDia and ImportantOutDia, so
			// each tube spans the full ring.
			tubeRadius=(ImportantOutDia/2.0f-ImportantInDia/2.0f)/2.0f;
			// step is the gap between a tube's edge and its white inner circle, so r is 5/6 of
			// tubeRadius.
			step=tubeRadius/6.0f;
			r=tubeRadius-step;
			// 4 dots of width SmallW and 3 rows of height SmallH each span 2·r·sin45, the side of
			// the square inscribed in a circle of radius r.
			SmallW=r*sin45/2f;
			SmallH=2f*r*sin45/3f;
			// The tube circles are drawn centred tubeRadius inside ImportantOutDia/2.
			tubeDistance=ImportantOutDia/2.0f-tubeRadius;//元件中心到每个元奖中心的距离
		}
		/// <summary>
		/// 判断point是否在centre为圆心，半径为radius的圆内
		/// </summary>
		private bool isIn(PointF point, PointF centre, float radius)
		{
			// Compares squared distances, which avoids a square root; a point exactly on the edge
			// does not count as inside.
			return (point.X-centre.X)*(point.X-centre.X)+(point.Y-centre.Y)*(point.Y-centre.Y)-radius*radius<0;
		}
		/// <summary>
		/// 根据id和半径得到矩形框
		/// </summary>
		private RectangleF getRect(float n)
		{
			// n is treated as a diameter; the square it returns is centred in the client area.
			return new RectangleF(ClientRectangle.Width/2-n/2.0f,ClientRectangle.Height/2-n/2.0f,n,n);
		}
	}
}
