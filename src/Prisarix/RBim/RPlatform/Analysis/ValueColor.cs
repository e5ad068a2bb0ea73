/*
 * Immutable pair of an RGB color, each component a byte from 0 to 255, and the analysis value it
 * marks, as passed in the map to IAnalysisDisplayColorSettings.SetIntermediateColors.
 */
namespace Prisarix.RBim.RPlatform.Analysis {
    public sealed class ValueColor {
        public byte R {
            get;
        }

        public byte G {
            get;
        }

        public byte B {
            get;
        }

        public double Value {
            get;
        }

        public ValueColor(byte r, byte g, byte b, double value) {
            R = r;
            G = g;
            B = b;
            Value = value;
        }
    }
}
