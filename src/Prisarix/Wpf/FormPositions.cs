using System.Windows;

namespace Prisarix.Wpf {
  public static class FormPositions {
    #region Methods
    
    /// <summary>
    /// Корректирует координату окна, если оно не входит в область видимости окружения
    /// </summary>
    /// <remarks>Для одного монитора, высота экрана - SystemParameters.PrimaryScreenHeigh</remarks>
    /// <param name="top">координата верхнего угла окна</param>
    /// <param name="height">высота окна</param>
    public static double UpdateTopPosition(double top, double height) {
      // The bounds span all monitors through the virtual screen, not only the primary one.
      double minTop = SystemParameters.VirtualScreenTop;
      double maxTop = SystemParameters.VirtualScreenTop + SystemParameters.VirtualScreenHeight;

      if (top < minTop)
        top = minTop;

      // Checked after the top edge clamp, so a window taller than the screen ends up above minTop;
      // clamp the height first to avoid that.
      if (top + height > maxTop)
        top = maxTop - height;

      return top;
    }

    /// <summary>
    /// Корректирует координату окна, если оно не входит в область видимости окружения
    /// </summary>
    /// <remarks>Для одного монитора, ширина экрана - SystemParameters.PrimaryScreenWidth</remarks>
    /// <param name="left">координата верхнего угла окна</param>
    /// <param name="width">ширина окна</param>
    public static double UpdateLeftPosition(double left, double width) {
      double minLeft = SystemParameters.VirtualScreenLeft;
      double maxLeft = SystemParameters.VirtualScreenLeft + SystemParameters.VirtualScreenWidth;

      if (left < minLeft)
        left = minLeft;

      // Same order as for top: a window wider than the screen is shifted left past minLeft.
      if (left + width > maxLeft)
        left = maxLeft - width;

      return left;
    }

    /// <summary>
    /// Limits the height to the full virtual screen height; smaller values are returned unchanged.
    /// </summary>
    public static double UpdateHeightPosition(double height) {
      if (height > SystemParameters.VirtualScreenHeight)
        height = SystemParameters.VirtualScreenHeight;

      return height;
    }

    /// <summary>
    /// Limits the width to the full virtual screen width; smaller values are returned unchanged.
    /// </summary>
    public static double UpdateWidthPosition(double width) {
      if (width > SystemParameters.VirtualScreenWidth)
        width = SystemParameters.VirtualScreenWidth;

      return width;
    }

    #endregion
  }
}
