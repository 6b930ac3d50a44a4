/*
 * Holds one help text entry, made up of two address strings, a length and a text, read from the
 * AdrFirst, AdrSecond, Laenge and Text children of an XML node; the properties are plain get/set
 * wrappers.
 */
using System;
using System.Xml;
using ZalnoZo.Controller;
using ZalnoZo.Resources;

namespace ZalnoZo.Model.HilfeTexte
{
   public class HilfeTextEintragModel
    {
       private string adrSecond = "";

       private int laenge;
       private string text = "";

       private string adrFirst = "";

       public HilfeTextEintragModel(string adresse, string secAdress, int laenge, string text)
       {

       }

       public HilfeTextEintragModel(XmlNode eintragsnode)
       {
           // Any read failure, such as a missing child or a Laenge that is not an integer, is
           // shown through MessageController.ErrorBox rather than thrown. Fields assigned before
           // the failure keep their values, and the rest keep their defaults.
           try
           {
               adrFirst = eintragsnode["AdrFirst"].InnerText;
               adrSecond = eintragsnode["AdrSecond"].InnerText;
               laenge = Convert.ToInt32(eintragsnode["Laenge"].InnerText);
               text = eintragsnode["Text"].InnerText;
               

           }
           catch (Exception e)
           {

               MessageController.ErrorBox(e, Informessages.HilfeTexteLesenFehlerMeldung,true);
           }
       }

       public string AdrFirst
       {
           get { return adrFirst; }
           set { adrFirst = value; }
       }
       public string AdrSecond
       {
           get { return adrSecond; }
           set { adrSecond = value; }
       }
       public int Laenge
       {
           get { return laenge; }
           set { laenge = value; }
       }
       public string Text
       {
           get { return text; }
           set { text = value; }
       }
    }
}
