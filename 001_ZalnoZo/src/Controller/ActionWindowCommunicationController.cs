/*
 * Declares an internal controller class that has no members or behavior.
 */
using System.Windows;
using ZalnoZo.Data;

namespace ZalnoZo.Controller
{
    class ActionWindowCommunicationController
    {
        
       


       
    }
}
