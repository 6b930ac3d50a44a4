/*
 * Combo box item that counts two items as equal when the text of their Content matches, rather
 * than when they are the same object.
 */
using System;
using System.Windows.Controls;

namespace ZalnoZo.CustomControlls
{
   public class StringCompareComboBoxItem : ComboBoxItem, IEquatable<StringCompareComboBoxItem>
   {
      public bool Equals(StringCompareComboBoxItem other)
      {
         if (Object.ReferenceEquals(other, null))
            return false;

         if (Object.ReferenceEquals(other, null))
            return false;

         // A null Content on either item is treated as not equal.
         if (this.Content == null || other.Content == null)
            return false;

         // Compares the ToString results ordinally and case-sensitively, so Content 5 and Content
         // "5" are equal, but "a" and "A" are not.
         return this.Content.ToString().Equals(other.Content.ToString());
      }
   }
}
