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
    internal class messages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal messages() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, используемый этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.Equals(null, resourceMan)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ObroVik.AddIns.XLCombineRows.Localization.messages", typeof(messages).Assembly);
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
        
        internal static string ErrorCannotInsertColumnsFormat {
            get {
                return ResourceManager.GetString("ErrorCannotInsertColumnsFormat", resourceCulture);
            }
        }
        
        internal static string msgAgregateFunctionArgsLimit {
            get {
                return ResourceManager.GetString("msgAgregateFunctionArgsLimit", resourceCulture);
            }
        }
        
        internal static string msgApplicationStatusBarActionInProgress {
            get {
                return ResourceManager.GetString("msgApplicationStatusBarActionInProgress", resourceCulture);
            }
        }
        
        internal static string msgCancelByUser {
            get {
                return ResourceManager.GetString("msgCancelByUser", resourceCulture);
            }
        }
        
        internal static string msgErrorCannotInsertColumns {
            get {
                return ResourceManager.GetString("msgErrorCannotInsertColumns", resourceCulture);
            }
        }
        
        internal static string msgErrorWrongSelection {
            get {
                return ResourceManager.GetString("msgErrorWrongSelection", resourceCulture);
            }
        }
        
        internal static string msgFinalDuplicateRowsCombined {
            get {
                return ResourceManager.GetString("msgFinalDuplicateRowsCombined", resourceCulture);
            }
        }
        
        internal static string msgFinalDuplicateRowsNotFound {
            get {
                return ResourceManager.GetString("msgFinalDuplicateRowsNotFound", resourceCulture);
            }
        }
        
        internal static string msgFinalRowsProcessed {
            get {
                return ResourceManager.GetString("msgFinalRowsProcessed", resourceCulture);
            }
        }
        
        internal static string msgFinalUniqueRowsUnchanged {
            get {
                return ResourceManager.GetString("msgFinalUniqueRowsUnchanged", resourceCulture);
            }
        }
        
        internal static string msgTooManykeyColumnsCaption {
            get {
                return ResourceManager.GetString("msgTooManykeyColumnsCaption", resourceCulture);
            }
        }
        
        internal static string msgTooManykeyColumnsIgnoreSpacesWarning {
            get {
                return ResourceManager.GetString("msgTooManykeyColumnsIgnoreSpacesWarning", resourceCulture);
            }
        }
        
        internal static string msgTooManykeyColumnsWarning {
            get {
                return ResourceManager.GetString("msgTooManykeyColumnsWarning", resourceCulture);
            }
        }
        
        internal static string msgTotalKeyColumnsInfoLineFormat {
            get {
                return ResourceManager.GetString("msgTotalKeyColumnsInfoLineFormat", resourceCulture);
            }
        }
        
        internal static string msgWarningAllColumnsSelectedAsKey {
            get {
                return ResourceManager.GetString("msgWarningAllColumnsSelectedAsKey", resourceCulture);
            }
        }
        
        internal static string msgWarningCantProcessSharedWorkbook {
            get {
                return ResourceManager.GetString("msgWarningCantProcessSharedWorkbook", resourceCulture);
            }
        }
        
        internal static string msgWarningCombineColumnsFillDelimiter {
            get {
                return ResourceManager.GetString("msgWarningCombineColumnsFillDelimiter", resourceCulture);
            }
        }
        
        internal static string msgWarningCombineColumnsNoColumnsSelected {
            get {
                return ResourceManager.GetString("msgWarningCombineColumnsNoColumnsSelected", resourceCulture);
            }
        }
        
        internal static string msgWarningMultipleSheetsSelected {
            get {
                return ResourceManager.GetString("msgWarningMultipleSheetsSelected", resourceCulture);
            }
        }
        
        internal static string msgWarningNoKeyColumnsSelect {
            get {
                return ResourceManager.GetString("msgWarningNoKeyColumnsSelect", resourceCulture);
            }
        }
        
        internal static string msgWarningQueryTableInRange {
            get {
                return ResourceManager.GetString("msgWarningQueryTableInRange", resourceCulture);
            }
        }
        
        internal static string msgWarningRangeContainsMergedCells {
            get {
                return ResourceManager.GetString("msgWarningRangeContainsMergedCells", resourceCulture);
            }
        }
        
        internal static string msgWarningRangeContainsNOData {
            get {
                return ResourceManager.GetString("msgWarningRangeContainsNOData", resourceCulture);
            }
        }
        
        internal static string msgWarningRangeHasOutline {
            get {
                return ResourceManager.GetString("msgWarningRangeHasOutline", resourceCulture);
            }
        }
        
        internal static string msgWarningRangeIsFiltered {
            get {
                return ResourceManager.GetString("msgWarningRangeIsFiltered", resourceCulture);
            }
        }
        
        internal static string msgWarningRangeIsNotValid {
            get {
                return ResourceManager.GetString("msgWarningRangeIsNotValid", resourceCulture);
            }
        }
        
        internal static string msgWorksheetOptionTransitionExpEval {
            get {
                return ResourceManager.GetString("msgWorksheetOptionTransitionExpEval", resourceCulture);
            }
        }
        
        internal static string msgWorksheetOptionTransitionExpEval_MenuPath_2003 {
            get {
                return ResourceManager.GetString("msgWorksheetOptionTransitionExpEval_MenuPath_2003", resourceCulture);
            }
        }
        
        internal static string msgWorksheetOptionTransitionExpEval_MenuPath_2007 {
            get {
                return ResourceManager.GetString("msgWorksheetOptionTransitionExpEval_MenuPath_2007", resourceCulture);
            }
        }
        
        internal static string msgWorksheetOptionTransitionExpEval_MenuPath_2010 {
            get {
                return ResourceManager.GetString("msgWorksheetOptionTransitionExpEval_MenuPath_2010", resourceCulture);
            }
        }
        
        internal static string TooManykeyColumnsWarningFormat {
            get {
                return ResourceManager.GetString("TooManykeyColumnsWarningFormat", resourceCulture);
            }
        }
    }
}
