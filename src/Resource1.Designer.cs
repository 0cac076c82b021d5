namespace iQuoteSetup
{
    /// <summary>
    /// The registry template that registers iQuoteCad in AutoCAD.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource1
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("iQuoteSetup.Resource1", typeof(Resource1).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static byte[] template_reg
        {
            get
            {
                return (byte[])ResourceManager.GetObject("template_reg", Culture);
            }
        }
    }
}
