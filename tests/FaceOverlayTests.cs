using System.Collections.Generic;
using System.Drawing;
using Xunit;

public class FaceOverlayTests
{
    [Fact]
    public void TrackedFaces_FollowTheDetectionsInTheirOrderAndDropTheLostOnes()
    {
        FaceOverlay.TrackedFace left = new FaceOverlay.TrackedFace(new Rectangle(0, 0, 10, 10));
        FaceOverlay.TrackedFace right = new FaceOverlay.TrackedFace(new Rectangle(100, 0, 10, 10));
        List<FaceOverlay.TrackedFace> tracked = new List<FaceOverlay.TrackedFace> { left, right };

        FaceOverlay.TrackedFace.cka(tracked, new[] { new Rectangle(104, 2, 12, 12) });

        Assert.Equal(new[] { right }, tracked);
        Assert.Equal(new Rectangle(104, 2, 12, 12), right.Bounds);
        Assert.False(left.IsActive);
    }
}
