/*
 * Nine named kinds numbered 1 through 9; the value 0 has no name.
 */
namespace dbHelper
{
    public enum FormType
    {
        LOutDish = 1
        , FDish = 2
        , ListDish = 3
        , HDishes = 4
        , CMsg = 5
        , KDish = 6
        , KfoDish = 7
        , KfiDish = 8
        , KhzDish = 9
    }
}
