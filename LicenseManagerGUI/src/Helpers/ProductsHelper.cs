/*
 * Formats license product names for display and orders a product list. GetLocalizedProductName
 * rebuilds a name from the application name, its version and the words after the first two.
 * SortLicenseProducts treats the first entry as the main product and returns the others in sorted
 * order.
 */
using LicenseManagerGUI.Helpers;
using LicenseManagerLib.Model.Common;
using System;
using System.Collections.Generic;

namespace LicenseManagerGUI.Helpers
{
    public class ProductsHelper
    {
        public static string GetLocalizedProductName(string product)
        {
            // Copied to a local so the delegate's assignments are what the method returns; a name
            // of two or fewer words comes back unchanged.
            string product_ = product;
            App.ExceptError(new App.LongProc(() =>
            {
                                    if (product_ != null && product_.Length > 0)
                    {
                        string[] array = product_.Split(new char[] { ' ' });
                        if (array.Length > 2)
                        {
                            string text = "";
                            for (int i = 2; i < array.Length; i++)
                            {
                                if (text.Length > 0)
                                {
                                    text += " ";
                                }
                                text += array[i];
                            }
                            // For "X Y Server Pro", text is "Server Pro" and the result is the
                            // application name, the version and "Server Pro". The suffix is left
                            // off when the application name already contains it.
                            product_ = PublicConstants.CAM_NAME + " " + PublicConstants.CAM_VERSION_FROM_VERSIONS_FOLDER;
                            if (!PublicConstants.CAM_NAME.Contains(text))
                            {
                                product_ = product_ + " " + text;
                            }
                        }
                    }
           
                return;
            }));
            return product_;
        }

        public static List<string> SortLicenseProducts(List<string> products)
        {
            List<string> result;
            // Null or empty input gives a new empty list.
            if (products == null || products.Count == 0)
            {
                result = new List<string>();
            }
            else
            {
                if (products.Count > 0)
                {
                    List<string> list = new List<string>();
                    string mainProduct = products[0];
                    // Sorts the caller's list in place with the first element ahead of all others
                    // and the rest in string order. It then returns a copy without that element;
                    // only its first occurrence is removed.
                    products.Sort(((string x, string y) => (x.Equals(mainProduct) && !y.Equals(mainProduct)) ? (-1) : (x.Equals(mainProduct) || !y.Equals(mainProduct)) ? x.CompareTo(y) : 1));
                    list.AddRange(products);
                    list.Remove(mainProduct);
                    result = list;
                }
                else
                {
                    result = products;
                }
            }
            return result;
        }
    }
}
