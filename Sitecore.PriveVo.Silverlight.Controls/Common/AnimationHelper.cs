/*
 * Extension methods that animate one dependency property of any DependencyObject. Each one wraps
 * the given double or key-frame object animation in a new Storyboard, targets that object and
 * property, and starts it.
 */
using System.Windows;
using System.Windows.Media.Animation;

namespace Sitecore.PriveVo.Silverlight.Controls.Common
{
	public static class AnimationHelpers
	{
		public static void BeginAnimation(this DependencyObject obj, DependencyProperty property, DoubleAnimation animation)
		{
			// No reference to the storyboard is kept or returned, so each call runs on its own.
			var storyBoard = new Storyboard();
			storyBoard.Children.Add(animation);
			Storyboard.SetTarget(storyBoard, obj);
			Storyboard.SetTargetProperty(storyBoard, new PropertyPath(property));
			storyBoard.Begin();
		}

		public static void BeginAnimation(this DependencyObject obj, DependencyProperty property, ObjectAnimationUsingKeyFrames animation)
		{
			var storyBoard = new Storyboard();
			storyBoard.Children.Add(animation);
			Storyboard.SetTarget(storyBoard, obj);
			Storyboard.SetTargetProperty(storyBoard, new PropertyPath(property));
			storyBoard.Begin();
		}
	}
}
