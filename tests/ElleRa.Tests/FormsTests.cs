/*
 * Drives Windows Forms dialogs, a tray icon and custom-drawn fibre controls, and checks their
 * state through clicks, reflection on private members and rendered pixels. A modal dialog blocks
 * ShowDialog, so each dialog test first arms WhenShown. WhenShown's timer polls
 * Application.OpenForms until a visible form with the expected title appears, then runs the test's
 * actions on that form inside its message loop. Results are captured into locals and asserted
 * after the blocking call returns. All walks the control tree so the actions can find check boxes,
 * buttons and grids however deeply they are nested, and Paint renders a control so colours at
 * chosen coordinates can be compared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ElleRa.Base.Client;
using ElleRa.Controls;
using ElleRa.Test;
using Xunit;

namespace ElleRa.Tests
{
    /// <summary>
    /// Windows Forms：对话框、托盘图标与光缆控件（Xvfb 下）
    /// </summary>
    public class FormsTests
    {
        /// <summary>
        /// 标题为 title 的窗体显示后对它执行 act（在窗体的消息循环中）
        /// </summary>
        static void WhenShown(string title, Action<Form> act)
        {
            // A Forms timer is used because its Tick runs on the UI thread inside the modal loop
            // that ShowDialog starts, so act can touch the form directly. It must be armed before
            // the blocking ShowDialog or Display call, because that call does not return until act
            // closes the form.
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += (s, e) =>
            {
                // LastOrDefault picks the most recently opened matching form, and requiring
                // Visible skips forms that exist but are not yet shown. Until one appears, each
                // tick returns and polling continues every 100 ms.
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Text == title && f.Visible);
                if (form == null) return;
                // The timer is stopped and disposed before act runs, so act runs exactly once even
                // if it pumps messages through PerformClick.
                timer.Stop();
                timer.Dispose();
                act(form);
            };
            timer.Start();
        }

        /// <summary>
        /// Yields every descendant of parent that is a T, depth first, with each control yielded
        /// before its own children, so controls inside group boxes and panels are found too.
        /// </summary>
        static IEnumerable<T> All<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T) yield return (T)c;
                foreach (T child in All<T>(c)) yield return child;
            }
        }

        [Fact]
        public void CheckBoxFrmSelectsAllAndReturnsCheckedIds()
        {
            // The title passed to the dialog is what WhenShown matches, and the last argument
            // lists the ids expected to start checked.
            Hashtable data = new Hashtable { { "1", "甲" }, { "2", "乙" }, { "3", "丙" } };
            CheckBoxFrm frm = new CheckBoxFrm(data, "选择测试", "组", 6, null, new[] { "2" });
            string[] preselected = null, afterAll = null, afterInvert = null;
            string allText = null, invertText = null;
            string[] clipped = null;
            WhenShown("选择测试", form =>
            {
                List<CheckBox> boxes = All<CheckBox>(form).ToList();
                // A box whose bottom edge lies below its parent's client height would be cut off.
                // The names of any such boxes are collected so the assertion after the dialog can
                // report them.
                clipped = boxes.Where(b => b.Bottom > b.Parent.ClientSize.Height).Select(b => b.Name).ToArray();
                // Check boxes are named by their id, so the sorted names of the checked boxes are
                // the selected ids.
                Func<string[]> checkedIds = () => boxes.Where(b => b.Checked).Select(b => b.Name).OrderBy(n => n).ToArray();
                preselected = checkedIds();
                // One button toggles. The first click checks all three boxes and relabels the
                // button, and the second click unchecks all of them and restores the label, which
                // is why its text is read after each click.
                Button select = All<Button>(form).Single(b => b.Text == "全选");
                select.PerformClick();
                afterAll = checkedIds();
                allText = select.Text;
                select.PerformClick();
                afterInvert = checkedIds();
                invertText = select.Text;
                // After clearing, checking 3 and 1 and pressing the confirm button should make
                // ShowDialog return exactly those two ids.
                boxes.Single(b => b.Name == "3").Checked = true;
                boxes.Single(b => b.Name == "1").Checked = true;
                All<Button>(form).Single(b => b.Text == "确定").PerformClick();
            });
            List<string> ids;
            // Blocks until the timer action presses the confirm button; ids then receives the
            // checked ids.
            frm.ShowDialog(out ids);

            // 复选框都在分组框的客户区内
            Assert.Empty(clipped);
            Assert.Equal(new[] { "2" }, preselected);
            Assert.Equal(new[] { "1", "2", "3" }, afterAll);
            Assert.Equal("反选", allText);
            Assert.Empty(afterInvert);
            Assert.Equal("全选", invertText);
            Assert.Equal(new[] { "1", "3" }, ids.OrderBy(n => n));

            // 勾选后按“取消”：不返回这次的勾选
            frm = new CheckBoxFrm(data, "取消测试", "组", 6, null, new[] { "2" });
            WhenShown("取消测试", form =>
            {
                All<CheckBox>(form).Single(b => b.Name == "3").Checked = true;
                All<Button>(form).Single(b => b.Text == "取消").PerformClick();
            });
            frm.ShowDialog(out ids);
            // The expected result is an empty list, not even the preselected id 2.
            Assert.Empty(ids);
        }

        [Fact]
        public void ZmNotifyIconHidesToTrayAndComesBack()
        {
            Form form = new Form();
            form.Show();
            ZmNotifyIcon zm = new ZmNotifyIcon(form);
            // The wrapped NotifyIcon is private, so it is read by reflection from the instance
            // field named icon; renaming that field breaks this test.
            FieldInfo iconField = typeof(ZmNotifyIcon).GetField("icon", BindingFlags.NonPublic | BindingFlags.Instance);
            NotifyIcon icon = (NotifyIcon)iconField.GetValue(zm);
            // 未给图标时用 ImageHelper.defaultNotifyIcon
            Assert.Equal(new Size(16, 16), icon.Icon.Size);

            // Closing is expected to be intercepted: the form stays alive but hidden and off the
            // taskbar, while the tray icon becomes visible.
            form.Close();
            Assert.False(form.IsDisposed);
            Assert.False(form.Visible);
            Assert.False(form.ShowInTaskbar);
            Assert.True(icon.Visible);

            // 左键单击托盘图标
            typeof(NotifyIcon).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(icon, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
            // OnMouseClick is protected, so it is invoked by reflection. A left click is expected
            // to undo the close: the form is visible and on the taskbar again, and the tray icon
            // is hidden.
            Assert.True(form.Visible);
            Assert.True(form.ShowInTaskbar);
            Assert.False(icon.Visible);

            // 托盘提示最多 63 个字符，气泡消息为全文
            string message = new string('长', 100);
            // Built on a separate form so the first wrapper's icon is unaffected, and disposed
            // afterwards so a second icon does not stay in the tray.
            NotifyIcon longIcon = (NotifyIcon)iconField.GetValue(new ZmNotifyIcon(new Form(), null, null, 30, message));
            Assert.Equal(63, longIcon.Text.Length);
            Assert.Equal(message, longIcon.BalloonTipText);
            longIcon.Dispose();

            // The first context menu item is expected to be the exit entry. Clicking it should
            // dispose both the form, which Close alone left alive, and the menu item itself.
            ToolStripItem exit = icon.ContextMenuStrip.Items[0];
            Assert.Equal("退出", exit.Text);
            exit.PerformClick();
            Assert.True(form.IsDisposed);
            Assert.True(exit.IsDisposed);
        }

        /// <summary>
        /// 让受保护的鼠标事件可由测试引发
        /// </summary>
        class ClickableFiber : FiberControl
        {
            /// <summary>
            /// Passes count straight to FiberControl, whose FiberCount the test reads back.
            /// </summary>
            public ClickableFiber(int count) : base(count) { }

            public void Click(MouseButtons button, int x, int y)
            {
                // The event uses a click count of 1 and a wheel delta of 0; only the button and
                // position matter to the hit test.
                OnMouseClick(new MouseEventArgs(button, 1, x, y, 0));
            }
        }

        static Bitmap Paint(Control control)
        {
            // The bitmap has the control's current size, so the pixel coordinates sampled by the
            // tests are in control space.
            Bitmap bmp = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bmp, new Rectangle(0, 0, control.Width, control.Height));
            return bmp;
        }

        [Fact]
        public void FiberControlCountsTubesAndHitsThem()
        {
            ClickableFiber fc = new ClickableFiber(30);
            fc.Size = new Size(310, 400);
            Assert.Equal(30, fc.FiberCount);
            // 310x400：管中心距圆心约 73.9，3 管相隔 120 度
            fc.Click(MouseButtons.Left, 155, 123);
            Assert.Equal(0, fc.ClickedIndex);
            fc.Click(MouseButtons.Left, 222, 239);
            Assert.Equal(1, fc.ClickedIndex);
            // A right click leaves ClickedIndex at 1. A left click on the centre, which is inside
            // no tube, resets it to -1.
            fc.Click(MouseButtons.Right, 155, 200);
            Assert.Equal(1, fc.ClickedIndex);
            fc.Click(MouseButtons.Left, 155, 200);
            Assert.Equal(-1, fc.ClickedIndex);

            // 第一管的第一芯为蓝色；12 等分时 90 度处也画出第四管（棕色）
            Bitmap natural = Paint(fc);
            // The point (146, 117) is just left of tube 0's centre. The point (246, 200) is 91 px
            // right of the centre, at 90 degrees, and is empty in the natural layout.
            Assert.Equal(Color.Blue.ToArgb(), natural.GetPixel(146, 117).ToArgb());
            Assert.Equal(Color.White.ToArgb(), natural.GetPixel(246, 200).ToArgb());
            fc.DrawType = FiberControl.DrawTypes.TwelveAverage;
            Bitmap twelve = Paint(fc);
            Assert.Equal(Color.Blue.ToArgb(), twelve.GetPixel(146, 117).ToArgb());
            Assert.Equal(Color.Brown.ToArgb(), twelve.GetPixel(246, 200).ToArgb());
            // With twelve equal slots, tube 1 moves from 120 to 30 degrees, so the old tube-1
            // point now hits nothing.
            fc.Click(MouseButtons.Left, 222, 239);
            Assert.Equal(-1, fc.ClickedIndex);

            // Counts are clamped: 200 becomes 144 and 0 becomes 1, and the parameterless
            // constructor starts at 12.
            fc.FiberCount = 200;
            Assert.Equal(144, fc.FiberCount);
            fc.FiberCount = 0;
            Assert.Equal(1, fc.FiberCount);
            Assert.Equal(12, new FiberControl().FiberCount);
        }

        [Fact]
        public void BrushFactoryIndexes()
        {
            BrushFactory bf = new BrushFactory();
            // Indexes 1 to 12 map to fixed brushes (1 blue, 7 red, 12 light green), and 0, 13 and
            // negatives all fall back to wheat. Assert.Same requires the shared Brushes instances
            // rather than new brushes of equal colour.
            Assert.Same(Brushes.Blue, bf.GetBrush(1));
            Assert.Same(Brushes.Red, bf.GetBrush(7));
            Assert.Same(Brushes.LightGreen, bf.GetBrush(12));
            Assert.Same(Brushes.Wheat, bf.GetBrush(0));
            Assert.Same(Brushes.Wheat, bf.GetBrush(13));
            Assert.Same(Brushes.Wheat, bf.GetBrush(-1));
        }

        [Fact]
        public void SmallLabelsPaintLineCoreAndTerminal()
        {
            // A line from (10, 5) to (50, 30) is expected to give a control 42 wide, which is the
            // x span of 40 plus 2, and 3 high. The sampled pixel (20, 1) sits on the red line.
            fiber line = new fiber(Color.Red, new Point(10, 5), new Point(50, 30));
            Assert.Equal(new Size(42, 3), line.Size);
            Assert.Equal(Color.Red.ToArgb(), Paint(line).GetPixel(20, 1).ToArgb());

            fibercore core = new fibercore(Color.Black, Color.Blue);
            // The size is asserted after a first render, and the centre pixel (6, 3) of a second
            // render is expected to have the second colour, blue.
            Paint(core);
            Assert.Equal(new Size(14, 6), core.Size);
            Assert.Equal(Color.Blue.ToArgb(), Paint(core).GetPixel(6, 3).ToArgb());

            // terminal's argument selects the colour at its centre pixel: 0 is green and 2 is red.
            // With -1 the pixel is not green, and the value is kept in Tag.
            Assert.Equal(Color.Green.ToArgb(), Paint(new terminal(0)).GetPixel(7, 7).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), Paint(new terminal(2)).GetPixel(7, 7).ToArgb());
            terminal idle = new terminal(-1);
            Assert.NotEqual(Color.Green.ToArgb(), Paint(idle).GetPixel(7, 7).ToArgb());
            Assert.Equal(-1, idle.Tag);
        }

        [Fact]
        public void FormHelperDisplaysAListAndATable()
        {
            string shown = null;
            // Shared by both list calls. Closing the box is what lets the blocking Display call
            // return so the assertion can run.
            Action<Form> readMessage = form =>
            {
                // Mono 的消息框自己画正文，正文存于 msgbox_text
                shown = (string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                form.Close();
            };
            WhenShown("列表", readMessage);
            // The items are joined with the separator into the box text, and an empty list shows
            // an empty string rather than null.
            FormHelper.Display(new List<string> { "one", "two" }, ",", "列表");
            Assert.Equal("one,two", shown);
            // Each Display call needs its own WhenShown, because the timer disposes itself after
            // one match.
            WhenShown("列表", readMessage);
            FormHelper.Display(new List<string>(), ",", "列表");
            Assert.Equal("", shown);

            DataTable table = new DataTable();
            table.Columns.Add("name");
            table.Rows.Add("甲");
            table.Rows.Add("乙");
            int rows = 0;
            object first = null;
            WhenShown("表格", form =>
            {
                DataGridView grid = All<DataGridView>(form).Single();
                // The grid's trailing new row is excluded from the count, so two data rows give 2.
                rows = grid.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow);
                first = grid.Rows[0].Cells[0].Value;
                form.Close();
            });
            FormHelper.Display(table, "表格");
            Assert.Equal(2, rows);
            Assert.Equal("甲", first);
        }
    }
}
