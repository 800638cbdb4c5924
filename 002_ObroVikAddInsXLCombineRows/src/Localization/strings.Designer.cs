namespace ObroVik.AddIns.XLCombineRows.Localization {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгим типом для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal strings() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, используемый этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.Equals(null, resourceMan)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ObroVik.AddIns.XLCombineRows.Localization.strings", typeof(strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгим типом.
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
        
        internal static string IxneNexHomePage {
            get {
                return ResourceManager.GetString("IxneNexHomePage", resourceCulture);
            }
        }
        
        internal static string ProductAboutTitle {
            get {
                return ResourceManager.GetString("ProductAboutTitle", resourceCulture);
            }
        }
        
        internal static string ProductBuyPage {
            get {
                return ResourceManager.GetString("ProductBuyPage", resourceCulture);
            }
        }
        
        internal static string ProductCompanyName {
            get {
                return ResourceManager.GetString("ProductCompanyName", resourceCulture);
            }
        }
        
        internal static string ProductHelpLink {
            get {
                return ResourceManager.GetString("ProductHelpLink", resourceCulture);
            }
        }
        
        internal static string ProductHelpLinkStep1 {
            get {
                return ResourceManager.GetString("ProductHelpLinkStep1", resourceCulture);
            }
        }
        
        internal static string ProductHelpLinkStep2 {
            get {
                return ResourceManager.GetString("ProductHelpLinkStep2", resourceCulture);
            }
        }
        
        internal static string ProductHelpLinkStep3 {
            get {
                return ResourceManager.GetString("ProductHelpLinkStep3", resourceCulture);
            }
        }
        
        internal static string ProductHomePage {
            get {
                return ResourceManager.GetString("ProductHomePage", resourceCulture);
            }
        }
        
        internal static string ProductKeyPrefix {
            get {
                return ResourceManager.GetString("ProductKeyPrefix", resourceCulture);
            }
        }
        
        internal static string ProductName {
            get {
                return ResourceManager.GetString("ProductName", resourceCulture);
            }
        }
        
        internal static string ProductNameShort {
            get {
                return ResourceManager.GetString("ProductNameShort", resourceCulture);
            }
        }
        
        internal static string ProductProtKey {
            get {
                return ResourceManager.GetString("ProductProtKey", resourceCulture);
            }
        }
    }
}
