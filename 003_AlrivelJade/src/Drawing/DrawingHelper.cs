/*
 * Draws or fills a triangular arrowhead at the end point of a segment. CreateArrow computes the
 * tip and two side points, CreateArrowPath joins them into a closed GraphicsPath, and the public
 * methods stroke that path with a Pen or fill it with a Brush.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Alrivel.Jade.Drawing
{
    public static class DrawingHelper
    {
        public static void DrawArrow(
            Pen pen,
            PointF start,
            PointF end,
            float length,
            short alpha,
            Graphics context)
        {
            var arrowPath = CreateArrowPath(CreateArrow(start, end, length, alpha));
            context.DrawPath(pen, arrowPath);
        }

        public static void FillArrow(
            Brush brush,
            PointF start,
            PointF end,
            float length,
            short alpha,
            Graphics context)
        {
            var arrowPath = CreateArrowPath(CreateArrow(start, end, length, alpha));
            context.FillPath(brush, arrowPath);
        }

        private static GraphicsPath CreateArrowPath(PointF[] arrowPoints)
        {
            var path = new GraphicsPath();
            path.StartFigure();

            // Adds a line between each pair of neighbouring points, and CloseFigure then joins the
            // last point back to the first. With the three points from CreateArrow this gives a
            // triangle; an array with fewer than two points adds no lines.
            for (int i = 1; i < arrowPoints.Length; i++)
            {
                PointF p1 = arrowPoints[i - 1];
                PointF p2 = arrowPoints[i];
                path.AddLine(p1, p2);
            }
            path.CloseFigure();
            return path;
        }

        private static PointF[] CreateArrow(PointF start, PointF end, float length, short alpha)
        {
            var sx = start.X;
            var sy = start.Y;
            var ex = end.X;
            var ey = end.Y;

            var dx = ex - sx;
            var dy = ey - sy;

            // The arrowhead size is the segment length scaled by length. A 10-unit segment with
            // length 0.2 gives sides 2 units long.
            var distance = Math.Sqrt(Math.Pow(ex - sx, 2) + Math.Pow(ey - sy, 2)) * length;

            // alpha is subtracted from the angles as radians. For start (0,0), end (10,0), length
            // 0.2 and alpha 1: thetaH is -1 and thetaV is about 0.571. The side points then come
            // out at about (8.92, 1.68) and (8.92, -1.68), symmetric behind the tip at (10,0).
            var thetaH = Math.Atan2(dy, dx) - alpha;
            var thetaV = Math.Atan2(dx, dy) - alpha;

            var startX = ex - distance * Math.Cos(thetaH);
            var startY = ey - distance * Math.Sin(thetaH);
            var endX = ex - distance * Math.Sin(thetaV);
            var endY = ey - distance * Math.Cos(thetaV);

            var point2 = new PointF((float)startX, (float)startY);
            var point3 = new PointF((float)endX, (float)endY);
            return new[] { end, point2, point3 };
        }
    }
}
