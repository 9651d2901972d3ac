/*
 * Main editor window. It keeps one shape list that every mode and mark tool shares, and one active
 * OperationMode that gets each mouse, key and paint event, after which the form repaints. Each
 * tool's menu item runs a NewDrawer callback and switches to DrawMode with the drawer it returns.
 * The edit items work on SelectMode's selection. Point symmetry parks the selected shapes in
 * mirrored with their own rotate centres off, and the next SetMode turns those centres back on.
 * Files go out as SVG through each shape's SVGDraw and come back through XmlNodeReader.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Microsoft.VisualBasic;

namespace Draw2
{
	/// <summary>
	/// The main window: holds the drawing and the active mode, forwards its input and paint events
	/// to that mode, and offers every tool from its menu.
	/// </summary>
	internal class MainForm : Form
	{
		/// <summary>
		/// Returns the drawer for a tool, or null when the user declines a prompt, in which case
		/// the mode is left as it is.
		/// </summary>
		private delegate ShapeDrawer NewDrawer();

		/// <summary>
		/// New shapes are inserted at index 0, and To Foreground also moves a shape to index 0.
		/// </summary>
		private ShapeDrawerList drawing = new ShapeDrawerList();
		private OperationMode mode;
		/// <summary>
		/// Shapes whose own rotate centre PointSymmetry_Click switched off; SetMode switches them
		/// back on.
		/// </summary>
		private ArrayList mirrored = new ArrayList();
		private MenuStrip menu = new MenuStrip();

		public MainForm()
		{
			Text = "Draw2";
			ClientSize = new Size(800, 600);
			BackColor = Color.White;
			DoubleBuffered = true;
			// Lets the form's key handlers see Delete and Shift even when the menu strip has
			// focus.
			KeyPreview = true;
			mode = new SelectMode(drawing, this);

			ToolStripMenuItem m = AddMenu("&File");
			m.DropDownItems.Add("&New", null, delegate { drawing.Clear(); SetMode(new SelectMode(drawing, this)); });
			m.DropDownItems.Add("&Open...", null, new EventHandler(Open_Click));
			m.DropDownItems.Add("Save &As...", null, new EventHandler(Save_Click));

			m = AddMenu("&Edit");
			m.DropDownItems.Add("&Select", null, delegate { SetMode(new SelectMode(drawing, this)); });
			m.DropDownItems.Add("&Rotate", null, delegate { SetMode(new RotateMode(drawing)); });
			// Removal is up to the mode; DrawMode's RemoveShape does nothing.
			m.DropDownItems.Add("&Delete", null, delegate { mode.RemoveShape(); Invalidate(); });
			m.DropDownItems.Add("S&cale...", null, new EventHandler(Scale_Click));
			m.DropDownItems.Add("&Group", null, new EventHandler(Group_Click));
			m.DropDownItems.Add("&Ungroup", null, new EventHandler(Ungroup_Click));
			// Selection() is empty outside select mode, so these four items then change nothing.
			m.DropDownItems.Add("To &Foreground", null, delegate { foreach (ShapeDrawer sd in Selection()) drawing.MoveToForeground(sd); Invalidate(); });
			m.DropDownItems.Add("To &Background", null, delegate { foreach (ShapeDrawer sd in Selection()) drawing.MoveToBackground(sd); Invalidate(); });
			m.DropDownItems.Add("For&ward", null, delegate { foreach (ShapeDrawer sd in Selection()) drawing.IncreaseOrder(sd); Invalidate(); });
			m.DropDownItems.Add("Bac&kward", null, delegate { foreach (ShapeDrawer sd in Selection()) drawing.DecreaseOrder(sd); Invalidate(); });
			m.DropDownItems.Add("&Point Symmetry...", null, new EventHandler(PointSymmetry_Click));

			m = AddMenu("&Polygon");
			// Fewer than 3 vertices is refused by AskInt, and the tool is not chosen.
			AddTool(m, "Polygon...", delegate { int n = 0; return AskInt("Number of vertices:", 3, ref n) ? new PolygonDrawer(n) : null; });
			AddTool(m, "Quadrangle", delegate { return new QuadangleDrawer(); });
			AddTool(m, "Rectangle", delegate { return new RectangleDrawer(); });
			AddTool(m, "Square", delegate { return new SquareDrawer(); });
			AddTool(m, "Regular Polygon...", delegate { int n = 0; return AskInt("Number of sides:", 3, ref n) ? new RegularPolygonDrawer(n) : null; });
			AddTool(m, "Parallelogram", delegate { return new ParallelogramDrawer(); });
			AddTool(m, "Lozenge", delegate { return new LozengeDrawer(); });
			AddTool(m, "Trapezoid", delegate { return new TrapezoidDrawer(); });
			AddTool(m, "Right Triangle", delegate { return new RightTriangleDrawer(); });
			AddTool(m, "Isosceles Triangle", delegate { return new IsoscelesTriangle(); });
			AddTool(m, "Isosceles Right Triangle", delegate { return new IsoscelesRightTriangleDrawer(); });

			m = AddMenu("&Line");
			AddTool(m, "Segment", delegate { return new LinesDrawer(); });
			AddTool(m, "Parallel Line", delegate { return new LineParallelDrawer(); });
			AddTool(m, "Perpendicular Line", delegate { return new LinePerpendicularDrawer(); });
			AddTool(m, "Line Graph", delegate { return new LineGraphDrawer(); });
			AddTool(m, "Spline", delegate { return new SplineDrawer(); });

			m = AddMenu("&Circle");
			AddTool(m, "Circle", delegate { return new CircleDrawer(); });
			AddTool(m, "Ellipse", delegate { return new EllipseDrawer(); });
			AddTool(m, "Three-Point Circle", delegate { return new ThreePointCicrleDrawer(); });
			AddTool(m, "Three-Point Arc", delegate { return new ThreePointArcDrawer(); });
			AddTool(m, "Three-Point Fan", delegate { return new ThreePointFanDrawer(); });
			AddTool(m, "Four-Point Circle Arc", delegate { return new FourPointCircleArcDrawer(); });
			AddTool(m, "Four-Point Circle Fan", delegate { return new FourPointCircleFanDrawer(); });
			AddTool(m, "Four-Point Ellipse Arc", delegate { return new FourPointEllipseArcDrawer(); });
			AddTool(m, "Four-Point Ellipse Fan", delegate { return new FourPointEllipseFanDrawer(); });
			AddTool(m, "Inscribed Circle", delegate { return new CircleInscribedDrawer(); });
			AddTool(m, "Circumscribed Circle", delegate { return new CircleCircumscribedDrawer(); });
			AddTool(m, "Tangent Circle", delegate { return new CircleTangentDrawer(); });

			m = AddMenu("P&oint");
			AddTool(m, "Black Point", delegate { return new BlackPointDrawer(); });
			AddTool(m, "Circle Point", delegate { return new CirclePointDrawer(); });
			AddTool(m, "X Point", delegate { return new XPointDrawer(); });
			AddTool(m, "Center Point", delegate { return new CenterPointDrawer(); });

			m = AddMenu("&Mark");
			AddTool(m, "Single Tick", delegate { return new SingleLineInfoDrawer(drawing); });
			AddTool(m, "Double Tick", delegate { return new DoubleLineInfoDrawer(drawing); });
			AddTool(m, "Triple Tick", delegate { return new TriLineInfoDrawer(drawing); });
			AddTool(m, "Free Line Mark", delegate { return new FreeLineInfoDrawer(drawing); });
			AddTool(m, "Arrow Mark", delegate { return new ArrowLineInfoDrawer(drawing); });
			AddTool(m, "Angle (Show Value)", delegate { return new ShowAngleInfoDrawer(drawing); });
			AddTool(m, "Angle (Hide Value)", delegate { return new HideAngleInfoDrawer(drawing); });
			AddTool(m, "Right Angle", delegate { return new RightAngleInfoDrawer(drawing); });
			AddTool(m, "Distance Measure", delegate { return new DistanceMeasureDrawer(drawing); });
			// Here a count down to 1 is accepted.
			AddTool(m, "Predicted Division Points...", delegate { int n = 0; return AskInt("Number of parts:", 1, ref n) ? new PredictLineDrawer(drawing, n) : null; });
			AddTool(m, "N Equal Parts...", delegate { int n = 0; return AskInt("Number of parts:", 1, ref n) ? new NPartsEqualDrawer(drawing, n) : null; });
			AddTool(m, "Line Bisector", delegate { return new LineBisectDrawer(drawing); });

			m = AddMenu("&Solid");
			AddTool(m, "Quadratic Prism", delegate { return new QuadraticPrismDrawer(); });
			AddTool(m, "Quadratic Pyramid", delegate { return new QuadraticPyramidDrawer(); });
			AddTool(m, "Triangular Pyramid", delegate { return new TriangularPyramidDrawer(); });
			AddTool(m, "Triangular Prism", delegate { return new TriangularPrismDrawer(); });
			AddTool(m, "Cone (Hidden Edges Dashed)", delegate { return new ConeDrawer(true); });
			AddTool(m, "Cone (Hidden Edges Solid)", delegate { return new ConeDrawer(false); });
			AddTool(m, "Cylinder", delegate { return new CylinderDrawer(); });

			Controls.Add(menu);
			MainMenuStrip = menu;
		}

		internal ShapeDrawerList Drawing
		{
			get { return drawing; }
		}

		internal OperationMode Mode
		{
			get { return mode; }
		}

		private ToolStripMenuItem AddMenu(string text)
		{
			ToolStripMenuItem m = new ToolStripMenuItem(text);
			menu.Items.Add(m);
			return m;
		}

		private void AddTool(ToolStripMenuItem m, string text, NewDrawer newDrawer)
		{
			// newDrawer runs on every choice, so each choice gets a fresh drawer and asks its
			// prompt again.
			m.DropDownItems.Add(text, null, delegate
			{
				ShapeDrawer drawer = newDrawer();
				if (drawer != null)
					SetMode(new DrawMode(drawing, drawer));
			});
		}

		private void SetMode(OperationMode newMode)
		{
			// Shapes turned about a typed centre get their own centre back, which bakes the half
			// turn in, as ShapeGroup.ReleaseGroupedShape does for its members.
			foreach (ShapeDrawer sd in mirrored)
				sd.EnableRotateCenter(true);
			// A new list, not Clear: the old one is the list taken from Selection() and may still
			// be the selection.
			mirrored = new ArrayList();
			mode = newMode;
			Invalidate();
		}

		/// <summary>
		/// Asks the user for a value; an empty string when cancelled.
		/// </summary>
		protected virtual string Ask(string prompt)
		{
			return Interaction.InputBox(prompt, Text, "", -1, -1);
		}

		protected virtual void Tell(string message)
		{
			MessageBox.Show(this, message, Text);
		}

		/// <summary>
		/// Asks for a count; one that does not parse, or is below least, is refused with a message.
		/// </summary>
		private bool AskInt(string prompt, int least, ref int value)
		{
			string s = Ask(prompt);
			// A cancelled box gives an empty string, which fails to parse and so is refused with a
			// message as well; "2" with least 3 parses but is refused too.
			if (MathUtil.MakeInt(s, ref value) && value >= least)
				return true;
			Tell("\"" + s + "\" is not a whole number of at least " + least + ".");
			return false;
		}

		private ArrayList Selection()
		{
			SelectMode sm = mode as SelectMode;
			if (sm == null)
				return new ArrayList();
			return sm.GetSelectedShapeList();
		}

		private void Scale_Click(object sender, EventArgs e)
		{
			// Scaling goes through SelectMode, so outside it the item does nothing and asks
			// nothing.
			SelectMode sm = mode as SelectMode;
			if (sm == null)
				return;
			double factor = 0;
			string s = Ask("Scale factor:");
			if (MathUtil.MakeDouble(s, ref factor))
				sm.SetScale(factor);
			else
				Tell("\"" + s + "\" is not a number.");
		}

		private void Group_Click(object sender, EventArgs e)
		{
			ArrayList selected = Selection();
			if (selected.Count == 0)
				return;
			// The members keep their drawing order, and the group takes the place of the front one.
			ArrayList members = new ArrayList();
			// Going through the drawing, not the selection, keeps members in drawing order, so
			// members[0] has the lowest index. Every member sits at that index or later, so
			// removing them all leaves it as the group's slot: members at 1 and 2 are removed and
			// the group goes in at 1.
			foreach (ShapeDrawer sd in drawing)
				if (selected.Contains(sd))
					members.Add(sd);
			int index = drawing.IndexOf(members[0]);
			foreach (ShapeDrawer sd in members)
				drawing.Remove(sd);
			ShapeGroup group = new ShapeGroup(members);
			drawing.Insert(index, group);
			ArrayList newSelection = new ArrayList();
			newSelection.Add(group);
			SetMode(new SelectMode(drawing, this, newSelection));
		}

		private void Ungroup_Click(object sender, EventArgs e)
		{
			ArrayList newSelection = new ArrayList();
			foreach (ShapeDrawer sd in Selection())
			{
				ShapeGroup group = sd as ShapeGroup;
				if (group == null)
					continue;
				// The index is looked up for each group afresh, because ungrouping an earlier
				// group shifts the later ones.
				int index = drawing.IndexOf(group);
				drawing.RemoveAt(index);
				ArrayList members = group.ReleaseGroupedShape();
				drawing.InsertRange(index, members);
				newSelection.AddRange(members);
			}
			// A selection with no groups leaves the mode and selection unchanged.
			if (newSelection.Count > 0)
				SetMode(new SelectMode(drawing, this, newSelection));
		}

		private void PointSymmetry_Click(object sender, EventArgs e)
		{
			// Taken before the prompts; outside select mode it is empty and the mode still
			// changes.
			ArrayList selected = Selection();
			Point center = new Point();
			string x = Ask("Centre x:");
			string y = Ask("Centre y:");
			// Both strings must parse: "x" and "300" are refused with one message and nothing
			// turns.
			if (MathUtil.MakePoint(x, y, ref center) == false)
			{
				Tell("\"" + x + "\", \"" + y + "\" is not a point.");
				return;
			}
			// Each shape turns half a turn about the centre, as ShapeGroup turns its members.
			foreach (ShapeDrawer sd in selected)
			{
				sd.SetRotateCenter(center.X, center.Y);
				sd.EnableRotateCenter(false);
				sd.SetAngle(Math.PI);
			}
			// SetMode first, since it turns back on the centres of the shapes in mirrored;
			// assigning mirrored before the call would switch the new shapes' centres straight
			// back on.
			SetMode(new PointSymmetryMode(drawing, selected));
			mirrored = selected;
		}

		private void Open_Click(object sender, EventArgs e)
		{
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.Filter = "SVG files (*.svg)|*.svg|All files (*.*)|*.*";
			if (dialog.ShowDialog(this) == DialogResult.OK)
				OpenSvg(dialog.FileName);
		}

		private void Save_Click(object sender, EventArgs e)
		{
			SaveFileDialog dialog = new SaveFileDialog();
			dialog.Filter = "SVG files (*.svg)|*.svg";
			if (dialog.ShowDialog(this) == DialogResult.OK)
				SaveSvg(dialog.FileName);
		}

		/// <summary>
		/// Replaces the drawing with the shapes of a saved file; a file that can't be read leaves
		/// the drawing as it is.
		/// </summary>
		internal void OpenSvg(string fileName)
		{
			// Shapes are read into a separate list so a failure part way leaves the drawing
			// untouched.
			ShapeDrawerList shapes = new ShapeDrawerList();
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.Load(fileName);
				XmlNodeReader reader = new XmlNodeReader();
				// Each shape's SVGDraw writes a type element inside its defs; null results are
				// skipped.
				foreach (XmlNode typeNode in doc.GetElementsByTagName("type"))
				{
					ShapeDrawer sd = reader.LoadShapeDrawer(typeNode);
					if (sd != null)
						shapes.Add(sd);
				}
			}
			catch (Exception ex)
			{
				Tell(fileName + " can't be opened: " + ex.Message);
				return;
			}
			drawing.Clear();
			drawing.AddRange(shapes);
			// A new SelectMode, so no selection refers to the shapes that were cleared away.
			SetMode(new SelectMode(drawing, this));
		}

		/// <summary>
		/// Writes the drawing as an SVG document sized to the drawn area, shapes in drawing order.
		/// </summary>
		internal void SaveSvg(string fileName)
		{
			// Bakes a pending half turn in, so the shapes are saved where they stand.
			SetMode(mode);
			// For a 200 by 150 area at (100,100), Inflate below gives (99,99) and 202 by 152.
			Rectangle area = drawing.GetDrawArea();
			// Grown by the 1-pixel stroke on every side, so edges on the border are drawn whole.
			area.Inflate(1, 1);
			XmlTextWriter writer = new XmlTextWriter(fileName, Encoding.UTF8);
			writer.Formatting = Formatting.Indented;
			writer.WriteStartDocument();
			writer.WriteStartElement("svg", "http://www.w3.org/2000/svg");
			writer.WriteAttributeString("width", area.Width.ToString());
			writer.WriteAttributeString("height", area.Height.ToString());
			// The viewBox starts at the area's corner, so shapes keep their own coordinates in the
			// file.
			writer.WriteAttributeString("viewBox", area.X + " " + area.Y + " " + area.Width + " " + area.Height);
			foreach (ShapeDrawer sd in drawing)
				sd.SVGDraw(writer);
			writer.WriteEndElement();
			// Close flushes the indented document and releases the file; write errors are not
			// caught here.
			writer.Close();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Every event is passed to the mode and then repaints the whole form, so the mode
			// itself never invalidates.
			mode.OnMouseDown(e);
			Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			mode.OnMouseUp(e);
			Invalidate();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			mode.OnMouseMove(e);
			Invalidate();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Delete removes the selection before the mode sees the key.
			if (e.KeyCode == Keys.Delete)
				mode.RemoveShape();
			mode.OnKeyDown(e);
			Invalidate();
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			mode.OnKeyUp(e);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			mode.OnPaint(e);
		}
	}
}
