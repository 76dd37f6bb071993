using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;

namespace App.Controls
{
	public sealed class LoadingSpinner : UserControl, IComponentConnector
	{
		internal Rectangle SpinnerRectangle;

		private bool contentLoaded;

		public TranslateTransform Translation = new TranslateTransform();

		public ScaleTransform Scaling = new ScaleTransform();

		public RotateTransform Rotation = new RotateTransform();

		public LoadingSpinner()
		{
			this.InitializeComponent();
			TransformGroup transformGroup = new TransformGroup();
			transformGroup.Children.Add(this.Scaling);
			transformGroup.Children.Add(this.Rotation);
			transformGroup.Children.Add(this.Translation);
			base.RenderTransform = transformGroup;
			base.RenderTransformOrigin = new System.Windows.Point(0.5, 0.5);
			base.IsHitTestVisible = false;
		}

		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[DebuggerNonUserCode]
		public void InitializeComponent()
		{
			if (this.contentLoaded)
			{
				return;
			}
			this.contentLoaded = true;
			Uri uriResource = new Uri(StringTable.Get(-2080741099), UriKind.Relative);
			Application.LoadComponent(this, uriResource);
		}

		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[DebuggerNonUserCode]
		[EditorBrowsable(EditorBrowsableState.Never)]
		void IComponentConnector.Connect(int connectionId, object target)
		{
			if (connectionId == 1)
			{
				this.SpinnerRectangle = (Rectangle)target;
				return;
			}
			this.contentLoaded = true;
		}
	}
}
