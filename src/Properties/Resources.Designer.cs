namespace ZnClgl.Properties
{
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
            
        }

        /// <summary>
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZnClgl.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   使用此强类型资源类，为所有资源查找
        ///   重写当前线程的 CurrentUICulture 属性。
        /// </summary>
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

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap BitmapResource01 {
            get {
                object obj = ResourceManager.GetObject("a0011", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap BitmapResource02 {
            get {
                object obj = ResourceManager.GetObject("a00960", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap BitmapResource03 {
            get {
                object obj = ResourceManager.GetObject("a01607", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap BitmapResource04 {
            get {
                object obj = ResourceManager.GetObject("a01807", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap BitmapResource05 {
            get {
                object obj = ResourceManager.GetObject("a05896", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap BitmapResource06 {
            get {
                object obj = ResourceManager.GetObject("a07259", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap BitmapResource07 {
            get {
                object obj = ResourceManager.GetObject("a07431", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap BitmapResource08 {
            get {
                object obj = ResourceManager.GetObject("a074311", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap BitmapResource09 {
            get {
                object obj = ResourceManager.GetObject("a07469", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap BitmapResource10 {
            get {
                object obj = ResourceManager.GetObject("a09515", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap BitmapResource11 {
            get {
                object obj = ResourceManager.GetObject("a09539", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap BitmapResource12 {
            get {
                object obj = ResourceManager.GetObject("a09540", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap BitmapResource13 {
            get {
                object obj = ResourceManager.GetObject("a09984", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap BitmapResource14 {
            get {
                object obj = ResourceManager.GetObject("a155929387", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap BitmapResource15 {
            get {
                object obj = ResourceManager.GetObject("ajb121", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap BitmapResource16 {
            get {
                object obj = ResourceManager.GetObject("cl008", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap BitmapResource17 {
            get {
                object obj = ResourceManager.GetObject("cl011", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap BitmapResource18 {
            get {
                object obj = ResourceManager.GetObject("cl012", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap BitmapResource19 {
            get {
                object obj = ResourceManager.GetObject("cl014", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap BitmapResource20 {
            get {
                object obj = ResourceManager.GetObject("cl017", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap BitmapResource21 {
            get {
                object obj = ResourceManager.GetObject("cl026", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap BitmapResource22 {
            get {
                object obj = ResourceManager.GetObject("cl028", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap BitmapResource23 {
            get {
                object obj = ResourceManager.GetObject("cl030", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap BitmapResource24 {
            get {
                object obj = ResourceManager.GetObject("cl031", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap BitmapResource25 {
            get {
                object obj = ResourceManager.GetObject("cl034", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap BitmapResource26 {
            get {
                object obj = ResourceManager.GetObject("cl041", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap BitmapResource27 {
            get {
                object obj = ResourceManager.GetObject("cl045", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap exit {
            get {
                object obj = ResourceManager.GetObject("exit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap exit1 {
            get {
                object obj = ResourceManager.GetObject("exit1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap BitmapResource28 {
            get {
                object obj = ResourceManager.GetObject("jb233", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap BitmapResource29 {
            get {
                object obj = ResourceManager.GetObject("jb2331", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap BitmapResource30 {
            get {
                object obj = ResourceManager.GetObject("jb988", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap HelpImage {
            get {
                object obj = ResourceManager.GetObject("jbhelp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap NoImage {
            get {
                object obj = ResourceManager.GetObject("jbno", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap OkImage {
            get {
                object obj = ResourceManager.GetObject("jbok", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap jbprint {
            get {
                object obj = ResourceManager.GetObject("jbprint", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap save {
            get {
                object obj = ResourceManager.GetObject("save", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap ImageTD {
            get {
                object obj = ResourceManager.GetObject("TD", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap ImageTK {
            get {
                object obj = ResourceManager.GetObject("TK", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap ImageTM {
            get {
                object obj = ResourceManager.GetObject("TM", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap tool {
            get {
                object obj = ResourceManager.GetObject("tool", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap ImageTT {
            get {
                object obj = ResourceManager.GetObject("TT", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 的类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap ImageTZ {
            get {
                object obj = ResourceManager.GetObject("TZ", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
