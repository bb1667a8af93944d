// Stand-in for Stormlion.PhotoBrowser: there is no full-screen photo viewer here, so Show prints
// each photo it would show (title and address).
using System;
using System.Collections.Generic;

namespace Stormlion.PhotoBrowser
{
    public class Photo
    {
        public string URL { get; set; }
        public string Title { get; set; }
    }

    public class PhotoBrowser
    {
        public List<Photo> Photos { get; set; }

        public void Show()
        {
            foreach (var foto in Photos)
            {
                Console.WriteLine("[PhotoBrowser] " + foto.Title + ": " + foto.URL);
            }
        }
    }
}
