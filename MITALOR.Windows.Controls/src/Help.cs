/*
 * Provides F1 help for WPF: a class command binding on every FrameworkElement handles
 * ApplicationCommands.Help and opens a compiled help file through Windows Forms' Help.ShowHelp.
 * Elements can carry a Keyword attached property; with no recognised command parameter, the
 * keyword of the source element, or else of the nearest ancestor of the sender, selects a numeric
 * topic ID or a keyword lookup. The parameters Search, Index and Content open those help views
 * instead. FindFilename ignores its argument, so every call opens the same file under the startup
 * path's Help folder.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using MITALOR.ViewModel.Resources;
using System.Diagnostics;

namespace MITALOR.Windows.Controls
{
    public static class Help {
      public static readonly DependencyProperty FilenameProperty =
        DependencyProperty.RegisterAttached("Filename", typeof(string), typeof(Help));
      public static readonly DependencyProperty KeywordProperty =
        DependencyProperty.RegisterAttached("Keyword", typeof(string), typeof(Help));

      /// <summary>
      /// An explicit static constructor runs on first use of Help, such as XAML setting Keyword or
      /// a call to Show, so the class binding exists only from then on.
      /// </summary>
      static Help() {
        CommandManager.RegisterClassCommandBinding(typeof(FrameworkElement),
          new CommandBinding(ApplicationCommands.Help, Executed, CanExecute));
      }
      public static string GetFilename(DependencyObject d) {
        return (string)d.GetValue(FilenameProperty);
      }
      public static void SetFilename(DependencyObject d, string value) {
        d.SetValue(FilenameProperty, value);
      }
      public static string GetKeyword(DependencyObject d) {
        return (string)d.GetValue(KeywordProperty);
      }
      public static void SetKeyword(DependencyObject d, string value) {
        d.SetValue(KeywordProperty, value);
      }
      /// <summary>
      /// topic_IDs is handed over as the topic ID string; a new, unparented Windows Forms control
      /// serves as the help owner.
      /// </summary>
      public static void Show(string topic_IDs)
      {
          System.Windows.Forms.Help.ShowHelp(new System.Windows.Forms.Control(), FindFilename(null), System.Windows.Forms.HelpNavigator.TopicId, topic_IDs);
      }

      /// <summary>
      /// CanExecute becomes true as soon as FindFilename returns a non-empty path; nothing here
      /// checks that the file exists.
      /// </summary>
      private static void CanExecute(object sender, CanExecuteRoutedEventArgs args) {
        FrameworkElement fe = sender as FrameworkElement;
        if (fe != null) {
          string filename = FindFilename(fe);
          if (!string.IsNullOrEmpty(filename))
            args.CanExecute = true;
        }
      }
      private static void Executed(object sender, ExecutedRoutedEventArgs args) {
        // OriginalSource is the element where the command started, while sender is the element
        // whose class binding is handling it.
        DependencyObject d = args.OriginalSource as DependencyObject;
        string param = string.Empty;
        if (args.Parameter != null)
          param = (args.Parameter).ToString();

             switch (param) {
               case "Search":
                 System.Windows.Forms.Help.ShowHelp(new System.Windows.Forms.Control(), FindFilename(d), System.Windows.Forms.HelpNavigator.Find, "");
                 break;
               case "Index":
                System.Windows.Forms.Help.ShowHelp(new System.Windows.Forms.Control(), FindFilename(d), System.Windows.Forms.HelpNavigator.Index);                         
                 break;
              case "Content":
                System.Windows.Forms.Help.ShowHelp(new System.Windows.Forms.Control(), FindFilename(d), System.Windows.Forms.HelpNavigator.TableOfContents);
                break;
              default:
                //When F1 is pressed this method is called.
                //It tries to find the keyword,
                //looking first at the property 
                //and then finding the keyword of its parent (FindKeyword).
                string keyword = GetKeyword((DependencyObject)d);
                // Without a keyword on the source, the search begins at the sender's parent, since
                // FindKeyword skips the element it is given.
                if (keyword == null) keyword = FindKeyword(sender as DependencyObject);
                  Debug.WriteLine(string.Format("HelpID: {0}", keyword));
                if (!string.IsNullOrEmpty(keyword))
                {
                    int test;
                    // A keyword such as "1200" opens topic ID 1200; any non-numeric keyword is
                    // passed to the help file's keyword lookup.
                    bool isTopic = int.TryParse(keyword, out test);
                    if (isTopic)
                        System.Windows.Forms.Help.ShowHelp(new System.Windows.Forms.Control(), FindFilename(null), System.Windows.Forms.HelpNavigator.TopicId, test.ToString());
                    else 
                        System.Windows.Forms.Help.ShowHelp(new System.Windows.Forms.Control(), FindFilename(d), keyword);
                }
                else
                {
                    // An empty keyword, which FindKeyword returns when no ancestor has one, opens
                    // the help file at its default page.
                    System.Windows.Forms.Help.ShowHelp(new System.Windows.Forms.Control(), FindFilename(d));
                }
            break;
        }
      }
      /// <summary>
      /// Walks up the visual tree recursively; only null counts as unset, so an empty Keyword on an
      /// ancestor ends the search with an empty result.
      /// </summary>
      private static string FindKeyword(DependencyObject sender) {
        // Look up the element heirarchy to find the keyword.
        // If nothing is found, return String.Empty
        if (sender != null) {
          DependencyObject parent = VisualTreeHelper.GetParent(sender);
          if (parent != null) {
            string keyword = GetKeyword(parent);
            if (keyword == null)
              return FindKeyword(parent);
            return keyword;
          }
        }
        return string.Empty;
      }
      private static string FindFilename(DependencyObject sender) {
        // Build the path of the help file in the Help folder below the startup path.
        string filename = string.Empty;

        filename = System.Windows.Forms.Application.StartupPath.Trim();
        // The backslash is added only when missing, so startup paths with or without a trailing
        // separator give the same result.
        if (filename[filename.Length - 1] != '\\')
            filename += "\\";
        filename += "Help\\" + MenuResource.HelpFile;

        return filename;
      }
    }
}
