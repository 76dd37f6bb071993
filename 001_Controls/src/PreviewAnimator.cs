/*
 * Runs a transition between two UI elements by animating a render transform group, opacity and an
 * opacity mask on each, then signals completion through a timer. Setup binds the two elements and
 * builds one rotate-scale-translate group per role, and Play picks an effect by number. The role
 * fields current and next decide which element each helper animates, and SwapTransforms moves the
 * transform groups along with the roles. Width, height and duration are read when each effect
 * starts, so they must be set before Play. A half-time timer can raise the incoming element, and
 * an end timer raises the completion event after the length plus the delay.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;

public sealed class PreviewAnimator
{
    /// <summary>
    /// Multicast delegate behind the completion event; AddCompleted and RemoveCompleted replace it
    /// atomically, and End invokes it.
    /// </summary>
    private EventHandler OnTransitionCompletedListeners;
    /// <summary>
    /// Size of the stage in pixels, used for scale centres, pivots, travel distances and swipe path
    /// control points.
    /// </summary>
    private double width;
    private double height;

    private UIElement first;
    private UIElement second;

    private UIElement current;
    private UIElement next;

    /* Transforms */
    private TransformGroup currentGroup;
    private TransformGroup nextGroup;

    /* Translations */
    private TranslateTransform currentTranslate;
    private TranslateTransform nextTranslate;

    /* Scales */
    private ScaleTransform currentScale;
    private ScaleTransform nextScale;

    /* Rotations */
    private RotateTransform currentRotate;
    private RotateTransform nextRotate;

    /// <summary>
    /// Length of every animation in the current run, set by SetDuration from the seconds passed to
    /// Play.
    /// </summary>
    private TimeSpan duration;

    /* Animations */ 
    /* Path Animations */
    private DoubleAnimationUsingPath currentPathX = new DoubleAnimationUsingPath();
    /// <summary>
    /// The X and Y path animations of each role share one frozen geometry per call, so the element
    /// follows a single curve.
    /// </summary>
    private DoubleAnimationUsingPath currentPathY = new DoubleAnimationUsingPath();
    private DoubleAnimationUsingPath nextPathX = new DoubleAnimationUsingPath();
    private DoubleAnimationUsingPath nextPathY = new DoubleAnimationUsingPath();

    /* Normal Animations */
    private DoubleAnimation circleAnimation = new DoubleAnimation();
    /// <summary>
    /// These animation objects are reused on every run, and each helper overwrites only the From,
    /// To and Duration values it needs.
    /// </summary>
    private DoubleAnimation nextOpacityAnimation = new DoubleAnimation();
    private DoubleAnimation currentOpacityAnimation = new DoubleAnimation();
    private DoubleAnimation currentTranslateXAnimation = new DoubleAnimation();
    private DoubleAnimation currentTranslateYAnimation = new DoubleAnimation();
    private DoubleAnimation nextTranslateXAnimation = new DoubleAnimation();
    private DoubleAnimation nextTranslateYAnimation = new DoubleAnimation();
    private DoubleAnimation currentScaleXAnimation = new DoubleAnimation();
    private DoubleAnimation currentScaleYAnimation = new DoubleAnimation();
    private DoubleAnimation nextScaleXAnimation = new DoubleAnimation();
    private DoubleAnimation nextScaleYAnimation = new DoubleAnimation();
    private DoubleAnimation nextRotateAnimation = new DoubleAnimation();
    private DoubleAnimation currentRotateAnimation = new DoubleAnimation();

    /* Others */
    private RadialGradientBrush circleMask = new RadialGradientBrush();
    /// <summary>
    /// halfTimer fires once at half the duration, and endTimer fires once after the duration plus
    /// the delay; each handler stops its own timer.
    /// </summary>
    private DispatcherTimer halfTimer = new DispatcherTimer();
    private DispatcherTimer endTimer = new DispatcherTimer();

    public PreviewAnimator() { }

    /// <summary>
    /// Width and height are stored before Setup, though nothing in Setup reads them; they matter
    /// once Play starts an effect.
    /// </summary>
    public PreviewAnimator(UIElement obj1, UIElement obj2, double w, double h)
    {
        SetWidth(w);
        SetHeight(h);
        Setup(obj1, obj2);
    }

    /// <summary>
    /// Lock-free add: it builds the combined list from the snapshot and retries if another thread
    /// replaced the field in between. Adding the same handler twice makes it run twice.
    /// </summary>
    public void AddCompleted(EventHandler value) {
        EventHandler prev;
        EventHandler current = OnTransitionCompletedListeners;
        do {
            prev = current;
            EventHandler next = (EventHandler)Delegate.Combine(prev, value);
            current = System.Threading.Interlocked.CompareExchange(ref OnTransitionCompletedListeners, next, prev);
        } while (current != prev);
    }

    /// <summary>
    /// Same retry loop as AddCompleted, using Delegate.Remove: it drops the last occurrence of the
    /// handler, and an absent handler leaves the list as it was.
    /// </summary>
    public void RemoveCompleted(EventHandler value) {
        EventHandler prev;
        EventHandler current = OnTransitionCompletedListeners;
        do {
            prev = current;
            EventHandler next = (EventHandler)Delegate.Remove(prev, value);
            current = System.Threading.Interlocked.CompareExchange(ref OnTransitionCompletedListeners, next, prev);
        } while (current != prev);
    }

    public double GetWidth()
    {
        return width;
    }

    public void SetWidth(double value)
    {
        width = value;
    }

    public double GetHeight()
    {
        return height;
    }

    public void SetHeight(double value)
    {
        height = value;
    }

    /// <summary>
    /// For example, 0.5 seconds with a delay of 0.2 gives animations of 0.5 s, a half timer at 0.25
    /// s and an end timer at 0.71 s.
    /// </summary>
    private void SetDuration(double animationDuration, double f)
    {
        duration = TimeSpan.FromSeconds(animationDuration);
        endTimer.Interval = TimeSpan.FromSeconds(animationDuration + f + 0.01);
        halfTimer.Interval = TimeSpan.FromSeconds(animationDuration / 2);
    }

    /// <summary>
    /// Restores the roles to first as current and second as next, but leaves each RenderTransform
    /// where it is; SwapTransforms(false) also moves the groups back.
    /// </summary>
    public void ResetActive()
    {
        current = first;
        next = second;
    }

    /// <summary>
    /// Must run before Play, ClearAnimations or SwapTransforms, because those use the groups and
    /// transforms created here.
    /// </summary>
    public void Setup(UIElement obj1, UIElement obj2)
    {
        first = obj1;
        second = obj2;
        ResetActive();

        // An opacity mask hides wherever it is transparent, so the clear inner 75% of the radius
        // hides the element and the black rim and outside keep it visible.
        circleMask.GradientStops.Clear();
        circleMask.GradientStops.Add(new GradientStop(Colors.Transparent, 0));
        circleMask.GradientStops.Add(new GradientStop(Colors.Transparent, 0.75));
        circleMask.GradientStops.Add(new GradientStop(Colors.Black, 1));

        // A TransformGroup applies its children in order, so the element is rotated, then scaled,
        // then translated.
        currentGroup = new TransformGroup();
        currentTranslate = new TranslateTransform();
        currentScale = new ScaleTransform();
        currentRotate = new RotateTransform();
        currentGroup.Children.Add(currentRotate);
        currentGroup.Children.Add(currentScale);
        currentGroup.Children.Add(currentTranslate);
        first.RenderTransform = currentGroup;

        nextGroup = new TransformGroup();
        nextTranslate = new TranslateTransform();
        nextScale = new ScaleTransform();
        nextRotate = new RotateTransform();
        nextGroup.Children.Add(nextRotate);
        nextGroup.Children.Add(nextScale);
        nextGroup.Children.Add(nextTranslate);
        second.RenderTransform = nextGroup;

        // HoldEnd keeps each final value after the animation ends, until ClearAnimations removes
        // the animation.
        nextOpacityAnimation.FillBehavior = FillBehavior.HoldEnd;
        currentOpacityAnimation.FillBehavior = FillBehavior.HoldEnd;
        nextTranslateXAnimation.FillBehavior = FillBehavior.HoldEnd;
        nextTranslateYAnimation.FillBehavior = FillBehavior.HoldEnd;
        currentTranslateXAnimation.FillBehavior = FillBehavior.HoldEnd;
        currentTranslateYAnimation.FillBehavior = FillBehavior.HoldEnd;
        nextScaleXAnimation.FillBehavior = FillBehavior.HoldEnd;
        nextScaleYAnimation.FillBehavior = FillBehavior.HoldEnd;
        currentScaleXAnimation.FillBehavior = FillBehavior.HoldEnd;
        currentScaleYAnimation.FillBehavior = FillBehavior.HoldEnd;

        // Each call to Setup keeps a single Tick handler per timer and three gradient stops on the
        // shared mask.
        endTimer.Tick -= End;
        endTimer.Tick += End;
        halfTimer.Tick -= Half;
        halfTimer.Tick += Half;
    }

    /// <summary>
    /// Raises the incoming element above the outgoing one (z 2) halfway through, so in effect 1 the
    /// two swap places in the middle of their swing.
    /// </summary>
    private void Half(object sender, EventArgs e)
    {
        halfTimer.Stop();
        Panel.SetZIndex(next, 3);
    }

    /// <summary>
    /// Passing null to BeginAnimation removes the animation, so each property returns to its base
    /// value; it works on first and second, so both elements are reset whatever the current roles
    /// are.
    /// </summary>
    public void ClearAnimations()
    {
        endTimer.Stop();
        // Any exception here is swallowed, including the null references raised when Setup has not
        // run yet.
        try
        {
            first.OpacityMask = null;
            first.BeginAnimation(UIElement.OpacityProperty, null);
            circleMask.BeginAnimation(RadialGradientBrush.RadiusXProperty, null);
            circleMask.BeginAnimation(RadialGradientBrush.RadiusYProperty, null);
            currentTranslate.BeginAnimation(TranslateTransform.XProperty, null);
            currentTranslate.BeginAnimation(TranslateTransform.YProperty, null);
            currentScale.BeginAnimation(ScaleTransform.ScaleXProperty, null);
            currentScale.BeginAnimation(ScaleTransform.ScaleYProperty, null);
            currentRotate.BeginAnimation(RotateTransform.AngleProperty, null);
            second.OpacityMask = null;
            second.BeginAnimation(UIElement.OpacityProperty, null);
            nextTranslate.BeginAnimation(TranslateTransform.XProperty, null);
            nextTranslate.BeginAnimation(TranslateTransform.YProperty, null);
            nextScale.BeginAnimation(ScaleTransform.ScaleXProperty, null);
            nextScale.BeginAnimation(ScaleTransform.ScaleYProperty, null);
            nextRotate.BeginAnimation(RotateTransform.AngleProperty, null);
        }
        catch { }
    }

    /// <summary>
    /// Stops the timer first so the completion event is raised once per run.
    /// </summary>
    private void End(object sender, EventArgs e)
    {
        endTimer.Stop();
        if (OnTransitionCompletedListeners != null)
            OnTransitionCompletedListeners(this, new EventArgs());
    }

    // Scales Current 
    private void ScaleCurrent(double valueX, double valueY)
    {
        // The current element shrinks or grows from 1 to the given factors around the stage
        // centre; a factor of 0 collapses that axis.
        currentScaleXAnimation.Duration = duration;
        currentScaleXAnimation.From = 1;
        currentScaleXAnimation.To = valueX;
        currentScaleYAnimation.Duration = duration;
        currentScaleYAnimation.From = 1;
        currentScaleYAnimation.To = valueY;
        currentScale.CenterX = width / 2;
        currentScale.CenterY = height / 2;
        currentScale.BeginAnimation(ScaleTransform.ScaleXProperty, currentScaleXAnimation);
        currentScale.BeginAnimation(ScaleTransform.ScaleYProperty, currentScaleYAnimation);
    }

    /// <summary>
    /// The incoming element starts at the given factors and settles at 1, so it ends at its natural
    /// size.
    /// </summary>
    private void ScaleNext(double scaleX, double scaleY, bool bringToFront)
    {
        nextScaleXAnimation.Duration = duration;
        nextScaleXAnimation.From = scaleX;
        nextScaleXAnimation.To = 1;
        
        nextScaleYAnimation.Duration = duration;
        nextScaleYAnimation.From = scaleY;
        nextScaleYAnimation.To = 1;
        
        nextScale.CenterX = width / 2;
        nextScale.CenterY = height / 2;
        nextScale.BeginAnimation(ScaleTransform.ScaleXProperty, nextScaleXAnimation);
        nextScale.BeginAnimation(ScaleTransform.ScaleYProperty, nextScaleYAnimation);

        // Z-index 3 puts next above current, which Play set to 2.
        if (bringToFront)
            Panel.SetZIndex(next, 3);
    }

    private void RotateCurrent(double toDegree, double pivotX, double pivotY)
    {
        // Only To is set, so the angle runs from its present value, which is 0 after
        // ClearAnimations, to toDegree around the given pivot.
        currentRotateAnimation.To = toDegree;
        currentRotateAnimation.Duration = duration;
        currentRotate.CenterX = pivotX;
        currentRotate.CenterY = pivotY;
        currentRotate.BeginAnimation(RotateTransform.AngleProperty, currentRotateAnimation);
    }

    private void RotateNext(double fromDegree, double pivotX, double pivotY)
    {
        Panel.SetZIndex(next, 3);
        // Only From is set, so the incoming element turns from fromDegree back to its base angle.
        nextRotateAnimation.From = fromDegree;
        nextRotateAnimation.Duration = duration;
        nextRotate.CenterX = pivotX;
        nextRotate.CenterY = pivotY;
        nextRotate.BeginAnimation(RotateTransform.AngleProperty, nextRotateAnimation);
    }

    private void FadeCurrent(double opacityV)
    {
        // Runs from fully visible to opacityV; Play passes 0 for a full fade-out.
        currentOpacityAnimation.From = 1;
        currentOpacityAnimation.To = opacityV;
        currentOpacityAnimation.Duration = duration;
        current.BeginAnimation(UIElement.OpacityProperty, currentOpacityAnimation);
    }

    /// <summary>
    /// The mask radius grows from 0 to 1 of the element's size, so a transparent disc spreading
    /// from the middle hides the current element from the inside out.
    /// </summary>
    private void CircleEffectCurrent(double x, double y)
    {
        circleAnimation.From = 0;
        circleAnimation.To = 1;
        circleAnimation.Duration = duration;
        circleMask.GradientOrigin = new Point(x, y);
        circleMask.RadiusX = 0;
        circleMask.RadiusY = 0;
        current.OpacityMask = circleMask;
        circleMask.BeginAnimation(RadialGradientBrush.RadiusXProperty, circleAnimation);
        circleMask.BeginAnimation(RadialGradientBrush.RadiusYProperty, circleAnimation);
    }

    private void FadeNext(double opacityV)
    {
        // The reverse of FadeCurrent: next rises from opacityV to full opacity.
        nextOpacityAnimation.From = opacityV;
        nextOpacityAnimation.To = 1;
        nextOpacityAnimation.Duration = duration;
        next.BeginAnimation(UIElement.OpacityProperty, nextOpacityAnimation);
    }

    // Translates Current
    private void TranslateCurrent(double targetX, double targetY)
    {
        // Only To is set, so the element moves from its present offset to the target.
        currentTranslateXAnimation.Duration = duration;
        currentTranslateYAnimation.Duration = duration;
        currentTranslateXAnimation.To = targetX;
        currentTranslateYAnimation.To = targetY;
        currentTranslate.BeginAnimation(TranslateTransform.XProperty, currentTranslateXAnimation);
        currentTranslate.BeginAnimation(TranslateTransform.YProperty, currentTranslateYAnimation);
    }

    // Translates Next
    private void TranslateNext(double startX, double startY)
    {
        // Only From is set: the element starts offset by the given amount and slides back to its
        // base position while drawn on top.
        Panel.SetZIndex(next, 3);
        nextTranslateXAnimation.Duration = duration;
        nextTranslateYAnimation.Duration = duration;
        nextTranslateXAnimation.From = startX;
        nextTranslateYAnimation.From = startY;
        nextTranslate.BeginAnimation(TranslateTransform.XProperty, nextTranslateXAnimation);
        nextTranslate.BeginAnimation(TranslateTransform.YProperty, nextTranslateYAnimation);
    }

    /// <summary>
    /// Three points make one cubic Bézier that starts at the figure's default start (0,0); which
    /// picks the curve for the current element.
    /// </summary>
    private void SwipeLeftPathAnimation(int which) {
        PathGeometry pg = new PathGeometry();
        PathFigure pf = new PathFigure();
        PolyBezierSegment pbz = new PolyBezierSegment();
        pbz.Points.Add(new Point(0, 0));
        if (which == 0) {
            // Curve 0 swings left and up and ends half the height above the start, so the element
            // stays raised at the end.
            pbz.Points.Add(new Point(-(width * 3 / 4), -(height / 3)));
            pbz.Points.Add(new Point(0, -(height / 2)));
        } else {
            // Curve 1 returns to the start. With width 800 the middle control point is at -1200,
            // and the curve reaches about -533 two-thirds of the way along before coming back.
            pbz.Points.Add(new Point(-(width * 1.5), 0));
            pbz.Points.Add(new Point(0, 0));
        }
        pf.Segments.Add(pbz);
        pg.Figures.Add(pf);
        // The geometry is frozen once it is built; a new geometry is built on every call.
        pg.Freeze();

        currentPathX.PathGeometry = pg;
        currentPathX.Duration = duration;
        currentPathX.Source = PathAnimationSource.X;

        currentPathY.PathGeometry = pg;
        currentPathY.Duration = duration;
        currentPathY.Source = PathAnimationSource.Y;

        currentTranslate.BeginAnimation(TranslateTransform.XProperty, currentPathX);
        currentTranslate.BeginAnimation(TranslateTransform.YProperty, currentPathY);
    }
    
    /// <summary>
    /// Mirror of SwipeLeftPathAnimation for the incoming element, driving the next role's
    /// translate.
    /// </summary>
    private void SwipeRightPathAnimation(int which) {
        PathGeometry pg = new PathGeometry();
        PathFigure pf = new PathFigure();
        PolyBezierSegment pbz = new PolyBezierSegment();
        if (which == 0) {
            pbz.Points.Add(new Point(0, -(height / 2)));
            pbz.Points.Add(new Point(width * 3 / 4, -(height / 3)));
        }
        else {
            pbz.Points.Add(new Point(0, 0));
            pbz.Points.Add(new Point(width * 1.5, 0));
        }
        // Both curves end at (0,0), so the incoming element always finishes in place.
        pbz.Points.Add(new Point(0, 0));
        pf.Segments.Add(pbz);
        pg.Figures.Add(pf);
        pg.Freeze();

        nextPathX.PathGeometry = pg;
        nextPathX.Duration = duration;
        nextPathX.Source = PathAnimationSource.X;

        nextPathY.PathGeometry = pg;
        nextPathY.Duration = duration;
        nextPathY.Source = PathAnimationSource.Y;

        nextTranslate.BeginAnimation(TranslateTransform.XProperty, nextPathX);
        nextTranslate.BeginAnimation(TranslateTransform.YProperty, nextPathY);
    }

    /// <summary>
    /// true makes second the outgoing element; the groups follow the roles, so the animations of
    /// each role act on the newly assigned element.
    /// </summary>
    public void SwapTransforms(bool b)
    {
        if (b)
        {
            current = second;
            next = first;
        }
        else
        {
            current = first;
            next = second;
        }

        current.RenderTransform = currentGroup;
        next.RenderTransform = nextGroup;
    }

    /* Main Start Animation Method */
    public void Play(int selection, bool fadeCurrent, bool fadeNext, double nextFactor, double currentFactor, double seconds, double delay)
    {
        // The timer intervals are set before any effect starts, because endTimer.Start at the end
        // uses them.
        SetDuration(seconds, delay);
        VisibilityHelper.Show(first);
        VisibilityHelper.Show(second);
        // Incoming starts behind outgoing; effects that reveal it raise it to 3 at once or, in
        // effect 1, at half time.
        Panel.SetZIndex(current, 2);
        Panel.SetZIndex(next, 1);
        // The fades run alongside the chosen effect; effect 7 starts the same outgoing fade again.
        if (fadeCurrent) FadeCurrent(0);
        if (fadeNext) FadeNext(0);
        switch (selection) {
            // Effect 0 is a cut: the outgoing element is hidden at once, with no animation of its
            // own.
            case 0: VisibilityHelper.Hide(current);
                break;

            case 1:
                // Both elements shrink or grow while swinging out and back on curve 1, and the
                // half timer swaps their stacking in the middle.
                halfTimer.Start();
                ScaleCurrent(currentFactor, currentFactor);
                ScaleNext(nextFactor, nextFactor, false);
                SwipeLeftPathAnimation(1);
                SwipeRightPathAnimation(1);
                break;

            case 2:
                // Curve 0 leaves the outgoing element raised by half the height while the incoming
                // element arcs in on top.
                SwipeLeftPathAnimation(0);
                ScaleCurrent(currentFactor, currentFactor);
                SwipeRightPathAnimation(0);
                ScaleNext(nextFactor, nextFactor, true);
                break;

            case 3:
                ScaleNext(nextFactor, nextFactor, true);
                // With width 800 and height 600, next starts at (-160, -240), turned 90 degrees
                // about the fixed pivot (100,100), and settles in place.
                TranslateNext(-width / 2 + width * 0.30, -height / 2 + height * 0.1);
                RotateNext(90, 100, 100);
                break;

            case 4:
                ScaleNext(nextFactor, nextFactor, true);
                TranslateNext(width / 2 - width * 0.30, -height / 2 + height * 0.1);
                RotateNext(-90, width - 100, 100);
                break;

            case 5:
                ScaleCurrent(currentFactor, currentFactor);
                // Effects 5 and 6 combine mirrored moves: current swings out one way while next
                // swings in from the other side.
                TranslateCurrent(width / 2 - width * 0.30, -height / 2 + height * 0.1);
                RotateCurrent(-90, width - 100, 100);
                ScaleNext(nextFactor, nextFactor, true);
                TranslateNext(-width / 2 + width * 0.30, -height / 2 + height * 0.1);
                RotateNext(90, 100, 100);
                break;

            case 6:
                ScaleNext(nextFactor, nextFactor, true);
                TranslateNext(width / 2 - width * 0.30, -height / 2 + height * 0.1);
                RotateNext(-90, width - 100, 100);
                ScaleCurrent(currentFactor, currentFactor);
                TranslateCurrent(-width / 2 + width * 0.30, -height / 2 + height * 0.1);
                RotateCurrent(90, 100, 100);
                break;

            case 7: FadeCurrent(0);
                break;

            // Relative centre of the element, so the hole opens from the middle.
            case 8: CircleEffectCurrent(0.5, 0.5);
                break;

            case 9: ScaleNext(nextFactor, nextFactor, true);
                break;

            // Factor 1 + 9f: with nextFactor 0.5, next starts at 5.5 times its size and shrinks to
            // 1.
            case 10: ScaleNext(1 + 9 * nextFactor, 1 + 9 * nextFactor, true);
                break;

            case 11: ScaleCurrent(1 + 9 * currentFactor, 1 + 9 * currentFactor);
                break;

            // Effects 12 to 15 squash one axis to 0 around the centre while moving half the stage
            // toward an edge, so the element folds toward that edge.
            case 12: ScaleCurrent(0, 1);
                TranslateCurrent(-width / 2, 0);
                break;

            case 13: ScaleCurrent(0, 1);
                     TranslateCurrent(width / 2, 0);
                break;

            case 14: ScaleCurrent(1, 0);
                     TranslateCurrent(0, -height / 2);
                break;

            case 15: ScaleCurrent(1, 0);
                     TranslateCurrent(0, height / 2);
                break;

            case 16: ScaleCurrent(currentFactor, currentFactor);
                     ScaleNext(nextFactor, nextFactor, false);
                     // Effects 16 to 19 push: current leaves by a full stage width or height while
                     // next arrives from the opposite side.
                     TranslateCurrent(-width, 0);
                     TranslateNext(width, 0);
                break;

            case 17: ScaleCurrent(currentFactor, currentFactor);
                     ScaleNext(nextFactor, nextFactor, false);
                     TranslateCurrent(width, 0);
                     TranslateNext(-width, 0);
                break;

            case 18: ScaleCurrent(currentFactor, currentFactor);
                     ScaleNext(nextFactor, nextFactor, false);
                     TranslateCurrent(0, -height);
                     TranslateNext(0, height);
                break;

            case 19: ScaleCurrent(currentFactor, currentFactor);
                     ScaleNext(nextFactor, nextFactor, false);
                     TranslateCurrent(0, height);
                     TranslateNext(0, -height);
                     break;

            case 20:
                    // Random picks 0 to 38 and runs that effect through a nested Play, which also
                    // starts the end timer.
                    Random rf = new Random();
                    Play(rf.Next(39), fadeCurrent, fadeNext, nextFactor, currentFactor, seconds, delay);
                    break;

            case 21: ScaleCurrent(currentFactor, currentFactor);
                break;

            case 22:
                ScaleNext(nextFactor, nextFactor, true);
                ScaleCurrent(currentFactor, currentFactor);
                break;

            case 23: ScaleCurrent(currentFactor, currentFactor);
                TranslateCurrent(-width, 0);
                break;

            case 24: ScaleCurrent(currentFactor, currentFactor);
                // Travel in effects 24 to 30 is scaled by the factor, for example width 800 with
                // factor 0.5 moves 400 pixels.
                TranslateCurrent(width * currentFactor, 0);
                break;

            case 25: ScaleCurrent(currentFactor, currentFactor);
                TranslateCurrent(0, -height * currentFactor);
                break;

            case 26: ScaleCurrent(currentFactor, currentFactor);
                TranslateCurrent(0, height * currentFactor);
                break;

            case 27: ScaleNext(nextFactor, nextFactor, false);
                TranslateNext(-width * nextFactor, 0);
                break;

            case 28: ScaleNext(nextFactor, nextFactor, false);
                TranslateNext(width * nextFactor, 0);
                break;

            case 29: ScaleNext(nextFactor, nextFactor, false);
                TranslateNext(0, height * nextFactor);
                break;

            case 30: ScaleNext(nextFactor, nextFactor, false);
                TranslateNext(0, -height * nextFactor);
                break;

            // 720 times the factor: a factor of 0.5 gives one full turn around the stage centre.
            case 31: RotateCurrent(720 * currentFactor, width / 2, height / 2);
                ScaleCurrent(currentFactor, currentFactor);
                break;

            case 32: RotateNext(720 * nextFactor, width / 2, height / 2);
                ScaleNext(nextFactor, nextFactor, true);
                break;

            case 33: TranslateCurrent(-width / 2, 0);
                RotateCurrent(720 * currentFactor, width / 2, height / 2);
                ScaleCurrent(currentFactor, currentFactor);
                TranslateNext(width / 2, 0);
                RotateNext(720 * nextFactor, width / 2, height / 2);
                ScaleNext(nextFactor, nextFactor, true);
            break;

            // Effects 34 to 37 open next from a line at one edge, growing its squashed axis from 0
            // to 1 while sliding back to its base position.
            case 34: ScaleNext(0, 1, true);
                TranslateNext(-width / 2, 0);
            break;

            case 35: ScaleNext(0, 1, true);
                TranslateNext(width / 2, 0);
            break;

            case 36: ScaleNext(1, 0, true);
                TranslateNext(0, height / 2);
            break;

            case 37: ScaleNext(1, 0, true);
                TranslateNext(0, -height / 2);
                break;

            case 38: ScaleNext(1 + 9 * nextFactor, 1 + 9 * nextFactor, true);
                    ScaleCurrent(currentFactor, currentFactor);
                    break;

            case 39: ScaleCurrent(1 + 9 * currentFactor, 1 + 9 * currentFactor);
                    // Next starts at 1 - nextFactor, so a factor above 1 starts it mirrored, and
                    // current grows by 1 + 9 times its factor.
                    ScaleNext(1 - nextFactor, 1 - nextFactor, true);
                    break;

            // Both elements drift a tenth of the stage; a number with no case runs only the fades
            // and the end timer.
            case 41: TranslateCurrent(width / 10, -height / 10);
                TranslateNext(width / 10, height / 10);
            break;

        }
        // Runs for every selection, so completion is raised even when no effect matched.
        endTimer.Start();
    }

    /// <summary>
    /// The page transition as MainWindow starts it: effect number, fade flags, the two scale
    /// factors, the length in seconds and the delay of the completion signal.
    /// </summary>
    public void Start(int selection, bool fadeCurrent, bool fadeNext, double nextFactor, double currentFactor, double seconds, double delay) => Play(selection, fadeCurrent, fadeNext, nextFactor, currentFactor, seconds, delay);

    /// <summary>
    /// Clears the animations through ClearAnimations without raising the completion event.
    /// </summary>
    public void Stop() => ClearAnimations();
}
