namespace MITALOR.DataSet
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MITALOR.DataSet.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
        internal static byte[] _1980
        {
            get
            {
                object obj = ResourceManager.GetObject("_1980", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] _1988
        {
            get
            {
                object obj = ResourceManager.GetObject("_1988", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] MITALOR2
        {
            get
            {
                object obj = ResourceManager.GetObject("MITALOR2", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] MITALOR3
        {
            get
            {
                object obj = ResourceManager.GetObject("MITALOR3", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] TFIXX
        {
            get
            {
                object obj = ResourceManager.GetObject("TFIXX", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] TFIXX2
        {
            get
            {
                object obj = ResourceManager.GetObject("TFIXX2", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static global::System.Drawing.Bitmap txBeton
        {
            get
            {
                object obj = ResourceManager.GetObject("txBeton", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
