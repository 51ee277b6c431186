/*
 * Tests the editor path recorder: which points it keeps, and how many line vertices its renderer
 * draws while playing and in edit mode. Each test sets isEditor, wakes the scene, and arms and
 * restarts the recorder.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RecorderTests : SceneTest
{
    readonly PlayerRecorder rec = ScriptableObject.CreateInstance<PlayerRecorder>();

    public RecorderTests()
    {
        Application.isEditor = true;
        Wake();
        rec.armed = true;
        rec.Restart();
    }

    static Vector2 V(float x, float y) => new Vector2(x, y);

    /// <summary>
    /// Clears the GL vertex list, runs one frame so the renderer draws, and flattens the drawn
    /// vertices into x, y pairs.
    /// </summary>
    static float[] Drawn()
    {
        GL.vertices.Clear();
        Assert.NotNull(PlayerRecorderRenderer.instance);
        Engine.Frame(dt);
        return GL.vertices.SelectMany(v => new[] { v.x, v.y }).ToArray();
    }

    [Fact]
    public void RecorderKeepsSpacedPointsAndTheEditorDrawsThemNewestFirst()
    {
        foreach (var p in new[] { V(0, 0), V(0.1f, 0), V(1, 0), V(2, 1) }) rec.AddPathPoint(p);
        Assert.Equal(new[] { V(0, 0), V(1, 0), V(2, 1) }, rec.tempPathPoints);
        // Of the four points, (0.1, 0) is dropped as too close to (0, 0). The three kept points
        // draw as two segments, newest first: (2,1)-(1,0), then (1,0)-(0,0).
        Assert.Equal(new float[] { 2, 1, 1, 0, 1, 0, 0, 0 }, Drawn());
        // After Stop, new points are ignored and nothing is drawn.
        rec.Stop();
        rec.AddPathPoint(V(5, 5));
        Assert.Equal(3, rec.tempPathPoints.Count);
        Assert.Empty(Drawn());
    }

    [Fact]
    public void RunsOnTheSameYMoveTheLastPoint()
    {
        foreach (var p in new[] { V(0, 0), V(1, 1), V(2, 1), V(3, 1), V(4, 1), V(5, 1), V(6, 2) }) rec.AddPathPoint(p);
        // On y 1, (1,1) and (2,1) are kept, then (3,1), (4,1) and (5,1) each replace the last
        // point, so only (5,1) remains before (6,2).
        Assert.Equal(new[] { V(0, 0), V(1, 1), V(2, 1), V(5, 1), V(6, 2) }, rec.tempPathPoints);
    }

    [Fact]
    public void PlayingDrawsAbout200SegmentsAndEditModeTheWholeStoredPath()
    {
        for (int i = 0; i < 300; i++) rec.AddPathPoint(V(i, i % 2));
        // Alternating y keeps all 300 points; while playing, 202 segments are drawn, at 4 floats
        // each for two vertices.
        Assert.Equal(202 * 4, Drawn().Length);
        PlayerRecorderRenderer.instance.pathPoints = rec.tempPathPoints;
        Application.isPlaying = false;
        // In edit mode with pathPoints set, all 299 segments between the 300 points are drawn.
        Assert.Equal(299 * 4, Drawn().Length);
    }
}
