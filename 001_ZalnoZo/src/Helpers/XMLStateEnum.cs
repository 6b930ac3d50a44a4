/*
 * Declares an empty internal class whose only member is a parameterless constructor.
 */
using ZalnoZo.Resources;

namespace ZalnoZo.Helpers
{
    class XMLStateEnum
    {
        public XMLStateEnum()
        {

        }
   
    }
}
