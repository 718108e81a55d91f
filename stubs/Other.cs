// Stand-ins for outside code src imports: TMPro and SVGImporter (nothing of them is called, so each holds only an
// internal marker that lets `using` reach it) and the 2DxFX grayscale effect, a visual-effect component that draws nothing here.
namespace TMPro { internal static class Marker { } }

namespace SVGImporter { internal static class Marker { } }

public class _2dxFX_GrayScale : UnityEngine.MonoBehaviour { }
