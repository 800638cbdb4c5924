/*
 * Builds and caches four SpriteSet objects. Each set holds one image resource together with its
 * 1.5x and 2x variants. Each property creates its set the first time it is read and returns that
 * same instance on every later read.
 */
using ObroVik.AddIns.Styles;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLCombineRows
{
    [ComVisible(false)]
    static class AddinDPISprites
    {
        #region Fields

        /// <summary>
        /// These backing fields stay null until the matching property is first read. Nothing resets
        /// them, so a built set is reused for the rest of the process.
        /// </summary>
        private static SpriteSet combine_rows_step_1;
        private static SpriteSet combine_rows_step_2;
        private static SpriteSet combine_rows_step_3;
        private static SpriteSet combine_rows_del_dupl_values;

        #endregion Fields

        public static SpriteSet Combine_rows_step_1
        {
            get
            {
                // The null check means creation happens only once. Later reads skip the three
                // assignments and return the cached set.
                if (combine_rows_step_1 == null)
                {
                    combine_rows_step_1 = new SpriteSet();
                    // Sprite100, Sprite150 and Sprite200 get the base, 1.5x and 2x images of the
                    // same resource group. The other three properties repeat this pattern with
                    // their own resources.
                    combine_rows_step_1.Sprite100 = AddinImages.combine_rows_step_1;
                    combine_rows_step_1.Sprite150 = AddinImages.combine_rows_step_1x1_5;
                    combine_rows_step_1.Sprite200 = AddinImages.combine_rows_step_1_x2;
                }
                return combine_rows_step_1;
            }
        }

        public static SpriteSet Combine_rows_step_2
        {
            get
            {
                if (combine_rows_step_2 == null)
                {
                    combine_rows_step_2 = new SpriteSet();
                    combine_rows_step_2.Sprite100 = AddinImages.combine_rows_step_2;
                    combine_rows_step_2.Sprite150 = AddinImages.combine_rows_step_2x1_5;
                    combine_rows_step_2.Sprite200 = AddinImages.combine_rows_step_2_x2;
                }
                return combine_rows_step_2;
            }
        }


        public static SpriteSet Combine_rows_step_3
        {
            get
            {
                if (combine_rows_step_3 == null)
                {
                    combine_rows_step_3 = new SpriteSet();
                    combine_rows_step_3.Sprite100 = AddinImages.combine_rows_step_3;
                    combine_rows_step_3.Sprite150 = AddinImages.combine_rows_step_3x1_5;
                    combine_rows_step_3.Sprite200 = AddinImages.combine_rows_step_3_x2;
                }
                return combine_rows_step_3;
            }
        }

        public static SpriteSet Combine_rows_del_dupl_values
        {
            get
            {
                if (combine_rows_del_dupl_values == null)
                {
                    combine_rows_del_dupl_values = new SpriteSet();
                    // This property follows the same lazy pattern. Here the scaled resources use
                    // the _x1_5 and _x2 suffixes.
                    combine_rows_del_dupl_values.Sprite100 = AddinImages.combine_rows_del_dupl_values;
                    combine_rows_del_dupl_values.Sprite150 = AddinImages.combine_rows_del_dupl_values_x1_5;
                    combine_rows_del_dupl_values.Sprite200 = AddinImages.combine_rows_del_dupl_values_x2;
                }
                return combine_rows_del_dupl_values;
            }
        }

    }
}
