namespace vs.Properties {
    
    
    /// <summary>
    ///   強類型資源類別，用以尋找當地語系化的字串等等。
    /// </summary>
    // 這個類別是自動產生的，類似 StronglyTypedResourceBuilder
    // 這類的工具，透過類似 ResGen 或 Visual Studio 的工具來產生。
    // 若要加入或移除成員，請編輯您的 .ResX 檔，然後重新執行 ResGen
    // (使用 /str 選項)，或重建 VS 專案。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   傳回這個類別使用的快取 ResourceManager 執行個體。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("vs.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   使用此強類型資源類別，針對所有資源查閱，覆寫目前執行緒的 CurrentUICulture 屬性。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   查詢類似  的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap DownBall {
            get {
                object obj = ResourceManager.GetObject("DownBall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似  的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap Reload_01 {
            get {
                object obj = ResourceManager.GetObject("Reload_01", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似  的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap Reload_02 {
            get {
                object obj = ResourceManager.GetObject("Reload_02", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢當地語系化字串。
        /// </summary>
        internal static string sNotificationPort {
            get {
                return ResourceManager.GetString("sNotificationPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似  的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap theme0_banner {
            get {
                object obj = ResourceManager.GetObject("theme0_banner", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似  的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Icon theme0_button1 {
            get {
                object obj = ResourceManager.GetObject("theme0_button1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似  的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Icon theme0_button2 {
            get {
                object obj = ResourceManager.GetObject("theme0_button2", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似  的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Icon theme0_button3 {
            get {
                object obj = ResourceManager.GetObject("theme0_button3", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似  的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Icon theme0_button4 {
            get {
                object obj = ResourceManager.GetObject("theme0_button4", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似  的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Icon theme0_button5 {
            get {
                object obj = ResourceManager.GetObject("theme0_button5", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似  的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Icon theme0_button6 {
            get {
                object obj = ResourceManager.GetObject("theme0_button6", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似  的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap theme1_banner {
            get {
                object obj = ResourceManager.GetObject("theme1_banner", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似  的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Icon theme1_button1 {
            get {
                object obj = ResourceManager.GetObject("theme1_button1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似  的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Icon theme1_button2 {
            get {
                object obj = ResourceManager.GetObject("theme1_button2", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似  的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Icon theme1_button3 {
            get {
                object obj = ResourceManager.GetObject("theme1_button3", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似  的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Icon theme1_button4 {
            get {
                object obj = ResourceManager.GetObject("theme1_button4", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似  的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Icon theme1_button5 {
            get {
                object obj = ResourceManager.GetObject("theme1_button5", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似  的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Icon theme1_button6 {
            get {
                object obj = ResourceManager.GetObject("theme1_button6", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似  的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap theme2_banner {
            get {
                object obj = ResourceManager.GetObject("theme2_banner", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似  的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Icon theme2_button1 {
            get {
                object obj = ResourceManager.GetObject("theme2_button1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似  的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Icon theme2_button2 {
            get {
                object obj = ResourceManager.GetObject("theme2_button2", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似  的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Icon theme2_button3 {
            get {
                object obj = ResourceManager.GetObject("theme2_button3", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似  的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Icon theme2_button4 {
            get {
                object obj = ResourceManager.GetObject("theme2_button4", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似  的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Icon theme2_button5 {
            get {
                object obj = ResourceManager.GetObject("theme2_button5", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似  的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Icon theme2_button6 {
            get {
                object obj = ResourceManager.GetObject("theme2_button6", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似  的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap theme3_banner {
            get {
                object obj = ResourceManager.GetObject("theme3_banner", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似  的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Icon theme3_button1 {
            get {
                object obj = ResourceManager.GetObject("theme3_button1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似  的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Icon theme3_button2 {
            get {
                object obj = ResourceManager.GetObject("theme3_button2", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似  的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Icon theme3_button3 {
            get {
                object obj = ResourceManager.GetObject("theme3_button3", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似  的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Icon theme3_button4 {
            get {
                object obj = ResourceManager.GetObject("theme3_button4", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似  的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Icon theme3_button5 {
            get {
                object obj = ResourceManager.GetObject("theme3_button5", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似  的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Icon theme3_button6 {
            get {
                object obj = ResourceManager.GetObject("theme3_button6", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似  的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap UpBall {
            get {
                object obj = ResourceManager.GetObject("UpBall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
