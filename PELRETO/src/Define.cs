/*
 * Declares Define, an empty class with no members.
 */
using System.Windows.Forms;

namespace PELRETO
{
    class Define
    {
    }
}
