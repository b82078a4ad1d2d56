namespace MF
{
   public enum GradientType
   {
       /// <summary>
       /// Underlying values follow declared order, from Horizontal 0 to RadialAspectFitHeight 4.
       /// </summary>
       Horizontal, // 1D horizontal gradient
       Vertical, // 1D vertical gradient
       Radial, // Radial Gradient
       RadialAspectFitWidth, // Radial Gradient, but RadialAspect Apply
       RadialAspectFitHeight, // Radial Gradient, but RadialAspect Apply
   }
}
