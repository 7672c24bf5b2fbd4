// Stand-in for Autodesk's Revit API: geometry value types (XYZ, UV, Transform, Color, outlines).
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class XYZ
    {
        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public static XYZ operator +(XYZ a, XYZ b) { return new XYZ(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
        public static XYZ operator -(XYZ a, XYZ b) { return new XYZ(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
        public static XYZ operator *(XYZ a, double s) { return new XYZ(a.X * s, a.Y * s, a.Z * s); }
        public static XYZ operator *(double s, XYZ a) { return a * s; }
        public XYZ CrossProduct(XYZ b) { return new XYZ(Y * b.Z - Z * b.Y, Z * b.X - X * b.Z, X * b.Y - Y * b.X); }
        public XYZ Normalize() { double l = Math.Sqrt(X * X + Y * Y + Z * Z); return l == 0 ? new XYZ(0, 0, 0) : this * (1.0 / l); }
    }

    public class UV
    {
        public UV(double u, double v) { U = u; V = v; }
        public double U { get; }
        public double V { get; }
        public static UV operator *(UV a, double s) { return new UV(a.U * s, a.V * s); }
    }

    public class BoundingBoxUV
    {
        public BoundingBoxUV(double minU, double minV, double maxU, double maxV) { Min = new UV(minU, minV); Max = new UV(maxU, maxV); }
        public UV Min { get; set; }
        public UV Max { get; set; }
    }

    /// <summary>Affine transform: Origin plus the three basis vectors as columns.</summary>
    public class Transform
    {
        public Transform(XYZ origin, XYZ bx, XYZ by, XYZ bz) { Origin = origin; BasisX = bx; BasisY = by; BasisZ = bz; }
        public static Transform Identity { get { return new Transform(new XYZ(0, 0, 0), new XYZ(1, 0, 0), new XYZ(0, 1, 0), new XYZ(0, 0, 1)); } }
        public XYZ Origin { get; set; }
        public XYZ BasisX { get; set; }
        public XYZ BasisY { get; set; }
        public XYZ BasisZ { get; set; }
        public XYZ OfVector(XYZ v) { return BasisX * v.X + BasisY * v.Y + BasisZ * v.Z; }
        public XYZ OfPoint(XYZ p) { return Origin + OfVector(p); }
        public Transform Multiply(Transform right)
        {
            return new Transform(OfPoint(right.Origin), OfVector(right.BasisX), OfVector(right.BasisY), OfVector(right.BasisZ));
        }
    }

    public class Color
    {
        public Color(byte red, byte green, byte blue) { Red = red; Green = green; Blue = blue; }
        public byte Red { get; }
        public byte Green { get; }
        public byte Blue { get; }
    }

    public class DoubleArray
    {
        private readonly List<double> values = new List<double>();
        public void Append(ref double item) { values.Add(item); }
        public int Size { get { return values.Count; } }
        public double this[int index] { get { return values[index]; } }
    }

    public enum DisplayUnitType { DUT_DECIMAL_FEET, DUT_DECIMAL_INCHES, DUT_METERS, DUT_CENTIMETERS, DUT_MILLIMETERS }

    public static class UnitUtils
    {
        private static double FeetPer(DisplayUnitType unit)
        {
            switch (unit)
            {
                case DisplayUnitType.DUT_DECIMAL_INCHES: return 1.0 / 12.0;
                case DisplayUnitType.DUT_METERS: return 1.0 / 0.3048;
                case DisplayUnitType.DUT_CENTIMETERS: return 0.01 / 0.3048;
                case DisplayUnitType.DUT_MILLIMETERS: return 0.001 / 0.3048;
                default: return 1.0;
            }
        }

        public static double Convert(double value, DisplayUnitType from, DisplayUnitType to)
        {
            return value * FeetPer(from) / FeetPer(to);
        }
    }
}
