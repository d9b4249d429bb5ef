/*
 * Models a first-degree equation as a balance scale: weights for constants and for the unknown x
 * sit on two pans, the beam tilts according to the difference of their totals, and each balanced
 * state is written into a grid as one step of the equation. A typed equation goes through
 * GetCoefFromString, is solved for x, and becomes up to four weights; the mouse handlers drag
 * weights from the palette or between pans, and the regroup, multiply and divide buttons rebuild
 * the pans from their sums. PoidsAll maps each weight's own Canvas to its Poids, while PoidsGauche
 * and PoidsDroite hold the ones lying on each pan. Every handler that changes what is on the pans
 * ends with ReajusteBalance, which recomputes the totals, moves the pans and weights and, once
 * both sides weigh the same, calls CheckNewEquation. Geometry is laid out in a fixed reference
 * drawing scaled from the window size, and settings, the first-run question and the optional
 * update check run once the window has loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using System.Windows.Shapes;

namespace Balance_Equation
{
    public partial class MainWindow : Window
    {
        // VERSION
        public string Version = "1.2";
        public int Year = 2018;
        
        // USER SETTINGS
        public UserSettings Settings;

        // PRIVATE VARIABLE

        private double posPoidsCreate = 0;
        /// <summary>
        /// Becomes true right after InitializeComponent, so change events raised while the XAML is
        /// still being built skip ReadaptePreview, which reads named controls.
        /// </summary>
        private bool loaded = false;
        /// <summary>
        /// Pan totals, rebuilt from the pan dictionaries at the start of every ReajusteBalance
        /// call, so any value written here elsewhere lasts only until the next call.
        /// </summary>
        private double PoidGauche = 0;
        private double PoidDroite = 0;
        /// <summary>
        /// Value used for x when the pans are weighed: set by EquationGenerate_Click to the
        /// solution of the typed equation, and 1 until an equation is entered.
        /// </summary>
        private double UnknowPoid = 1;
        /// <summary>
        /// Image of the weight being dragged, or null when no drag is in progress; set by the
        /// mouse-down handlers and cleared when the button is released.
        /// </summary>
        private Image draggedImage = null;
        /// <summary>
        /// Last pointer position in canvas coordinates; CanvasMouseMove moves the weight by the
        /// difference from it and then stores the new position.
        /// </summary>
        private Point mousePosition;

        // POIDS SAVE

        private List<Canvas> PoidsAll2 = new List<Canvas>();
        private List<Canvas> PoidsGauche2 = new List<Canvas>();
        private List<Canvas> PoidsDroite2 = new List<Canvas>();
        /// <summary>
        /// Every weight on the drawing surface, keyed by the Canvas that AddPoids creates for it,
        /// including weights that lie on neither pan.
        /// </summary>
        private Dictionary<Canvas, Poids> PoidsAll = new Dictionary<Canvas, Poids>();
        /// <summary>
        /// Weights lying on the left pan; entries are added with the value stored for the same
        /// Canvas in PoidsAll. PoidsDroite does the same for the right pan.
        /// </summary>
        private Dictionary<Canvas, Poids> PoidsGauche = new Dictionary<Canvas, Poids>();
        private Dictionary<Canvas, Poids> PoidsDroite = new Dictionary<Canvas, Poids>();

        // EQUATION SAVE

        private string oldEqua = "";
        /// <summary>
        /// Rounded coefficients of the last written step, in the order left x, left constant, right
        /// x, right constant; oldEqua holds the unrounded ones as text, so CheckNewEquation can
        /// tell whether the balance changed.
        /// </summary>
        private double[] oldEquaCoef = new double[4];
        /// <summary>
        /// Number shown in the "Etape" label of the next step row; reset to 0 whenever the equation
        /// grid is empty.
        /// </summary>
        private int Etape = 0;
        /// <summary>
        /// Records how the last rebuild was made: 0 for a plain change, 1 after Multiply_Click, 2
        /// after Divide_Click. CheckNewEquation reads it to choose the kind of difference row.
        /// </summary>
        private int IsMutiple = 0;
        /// <summary>
        /// Factor of the last multiply or divide, shown as "*S" or "/S" in the difference row.
        /// </summary>
        private double CoefMultiple = 1;

        /// <summary>
        /// CONSTRUCTOR
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            // loaded has to be true before ReadaptePreview runs, or the palette preview would stay
            // as the XAML left it.
            loaded = true;
            ReplaceBalance();
            EquationPanel.Children.Clear();
            EquationPanel.RowDefinitions.Clear();
            ReadaptePreview();
        }

        /// <summary>
        /// First Open
        /// </summary>
        private void FirstOpen()
        {
            // Yes and No store the choice; Cancel leaves CheckForUpdate as it was, but the
            // question is still marked as answered below.
            switch (MessageBox.Show("Voulez-vous activer les mises a jours automatiques?", "Mise a jour", MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Yes))
            {
                case MessageBoxResult.Yes:
                    Settings.CheckForUpdate = true;
                    break;
                case MessageBoxResult.No:
                    Settings.CheckForUpdate = false;
                    break;
                case MessageBoxResult.Cancel:
                    break;
            }
            // Saving right away means the next MainWindow_Loaded finds FirstOpen false and does
            // not ask again.
            Settings.FirstOpen = false;
            Settings.Save();
        }

        /// <summary>
        /// Check For Upadte
        /// </summary>
        private void CheckUpadte()
        {
            string url = "https://updates.example/Balance_Equation/Note%20Mise%20A%20Jour.txt";
            string urlDL = "https://updates.example/Balance_Equation/archive/master.zip";
            System.Net.WebClient client = new System.Net.WebClient();
            string data="";

            // Any network or read failure silently skips the update check. The client, the
            // stream and the reader are closed either way.
            try
            {
                using (client)
                using (System.IO.Stream dataStream = client.OpenRead(url))
                using (System.IO.StreamReader reader = new System.IO.StreamReader(dataStream))
                {
                    data = reader.ReadToEnd();
                }
            }
            catch
            {
                return;
            }

            // Splitting on both "\r\n" and "\n" gives the same lines whichever line ending the
            // notes use.
            string[] lignes = data.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
            string newV;
            
            newV = "";
            // The new version is read from the second line of the notes: the text after its first
            // 'V', up to the next space or the end of the line. Notes without that line or that
            // 'V', or whose version is not made of whole numbers, skip the check too.
            if (lignes.Length < 2 || lignes[1].IndexOf('V') == -1)
                return;
            // Index 1 is the text between the first 'V' and the next one. For a second line "V1.3
            // fixes", the split gives "" and "1.3 fixes", and the loop below keeps "1.3".
            string temp = lignes[1].Split('V')[1];
            for(int i = 0; i < temp.Length && temp[i] != ' ';i++)
            {
                newV += temp[i];
            }
            Console.WriteLine(newV);
            // Every dot-separated part must be a whole number, so the int.Parse calls in
            // CheckUpdateVersion cannot fail; an empty newV or one like "1." is rejected here.
            if (newV.Split('.').Any(part => !int.TryParse(part, out _)))
                return;
            if(CheckUpdateVersion(newV))
            {
                switch (MessageBox.Show("Une nouvelle version est disponible voulez-vous la télécharger?", "Mise a jour", MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Yes))
                {
                    case MessageBoxResult.Yes:
                        // Process.Start is given the archive address so the system opens the
                        // download with its default handler.
                        System.Diagnostics.Process.Start(urlDL);
                        break;
                    case MessageBoxResult.No:
                        break;
                    case MessageBoxResult.Cancel:
                        break;
                }
            }
            else
            {
                Console.WriteLine("No Update");
            }
        }

        /// <summary>
        /// Check If new version is more recent
        /// </summary>
        private bool CheckUpdateVersion(string NewV)
        {
            string[] lignes, lignesNew;

            lignes = Version.Split('.');
            lignesNew = NewV.Split('.');
            // Compares the versions part by part as integers and decides at the first part that
            // differs. With Version "1.2": "1.3" gives 3 > 2, so true; "1.10" gives 10 > 2, so
            // true; "0.9" gives 0 < 1, so false.
            for (int i=0; i<lignesNew.Length; i++)
            {
                // When every shared part is equal and the new version has more parts, it counts as
                // newer: "1.2.1" against "1.2" reaches index 2 here and returns true.
                if (i >= lignes.Length)
                {
                    return true;
                }
                if (int.Parse(lignesNew[i]) > int.Parse(lignes[i]))
                {
                    return true;
                }
                else if (int.Parse(lignesNew[i]) < int.Parse(lignes[i]))
                {
                    return false;
                }
            }
            // Equal versions, or a new one with fewer parts whose parts all match, such as "1",
            // are not newer.
            return false;
        }

        /// <summary>
        /// INITIALIZATION
        /// </summary>
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Settings must exist before FirstOpen or the update check, since both read or write
            // it; until this handler runs, Settings is null.
            Settings = new UserSettings();
            Settings.Reload();
            if (Settings.FirstOpen)
                FirstOpen();
            // The check is synchronous, so the layout reset below runs only after the download
            // finishes or fails.
            if (Settings.CheckForUpdate)
                CheckUpadte();
            // Repeats the constructor's layout pass now that the window has its final size.
            loaded = true;
            ReplaceBalance();
            EquationPanel.Children.Clear();
            EquationPanel.RowDefinitions.Clear();
            ReadaptePreview();
        }

        /// <summary>
        /// SAVE
        /// </summary>
        private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Stores whatever FirstOpen or the options window changed in Settings.
            Settings.Save();
        }

        /// <summary>
        /// ADD or REMOVE POIDS
        /// </summary>
        private Image AddPoids(EquationCoef equa)
        {
            // Simplify runs before anything reads the coefficients, so the image choice, the
            // labels and the stored Poids all use the values it leaves.
            equa.Simplify();
            double scaleSize = 0.5;

            // Each weight gets its own Canvas holding its image and labels. FindAnchestor<Canvas>
            // finds this Canvas from a clicked image, and it serves as the weight's key in the
            // dictionaries.
            Canvas c = new Canvas();

            BitmapImage bip;
            // An x weight and a constant each have their own image, and a negative value uses the
            // balloon image in place of the weight, giving four cases.
            if (equa.isX())
            {
                if (equa.isNegative())
                    bip = new BitmapImage(new Uri("pack://application:,,,/Image/Ballon2.png"));
                else
                    bip = new BitmapImage(new Uri("pack://application:,,,/Image/Poids_9.png"));
            }
            else
            {
                if (equa.isNegative())
                    bip = new BitmapImage(new Uri("pack://application:,,,/Image/Ballon.png"));
                else
                    bip = new BitmapImage(new Uri("pack://application:,,,/Image/Poids_1.png"));
            }
            Image bi = new Image
            {
                Source = bip
            };

            // Weights are drawn at half the bitmap size; every label offset and font size below is
            // scaled by the same scaleSize.
            bi.Width = bip.Width * scaleSize;
            bi.Height = bip.Height * scaleSize;
            Canvas.SetLeft(c, 15);
            // New weights appear at the left edge just below the balance, at the height
            // ReplaceBalance computed for posPoidsCreate.
            Canvas.SetTop(c, posPoidsCreate);
            c.Children.Add(bi);

            // Balloons and weights use different label layouts because their images differ, so the
            // negative and positive branches place the same labels at different heights.
            if (equa.isNegative())
            {
                if (equa.isX())
                {
                    // Every label and bar is made not hit-testable, so a click on the text reaches
                    // the image underneath, which is what the canvas mouse handlers look for in
                    // e.Source.
                    Label lbX = new Label
                    {
                        Content = "X",
                        HorizontalContentAlignment = HorizontalAlignment.Center,
                        HorizontalAlignment = HorizontalAlignment.Stretch,
                        VerticalAlignment = VerticalAlignment.Stretch,
                        VerticalContentAlignment = VerticalAlignment.Bottom,
                        FontFamily = new FontFamily("Arial Black"),
                        Width = bi.Width,
                        Height = bi.Height,
                        Margin = new Thickness(0, -80 * scaleSize, 0, 180 * scaleSize),
                        IsHitTestVisible = false,
                        FontSize = 36 * scaleSize
                    };
                    c.Children.Add(lbX);
                }

                Label lbNum = new Label
                {
                    Content = equa.CcoefNum.ToString(),
                    HorizontalContentAlignment = HorizontalAlignment.Center,
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    VerticalAlignment = VerticalAlignment.Stretch,
                    VerticalContentAlignment = VerticalAlignment.Bottom,
                    FontFamily = new FontFamily("Arial Black"),
                    Width = bi.Width,
                    Height = bi.Height * 0.5,
                    IsHitTestVisible = false,
                    FontSize = 20 * scaleSize
                };
                // The numerator shows the x coefficient for an x weight and the constant
                // otherwise.
                if(equa.isX())
                    lbNum.Content = equa.XcoefNum.ToString();
                c.Children.Add(lbNum);

                // A denominator other than 1 adds a second label and a black fraction bar between
                // numerator and denominator.
                if (equa.XcoefDen != 1 && equa.isX())
                {
                    Label lbDen = new Label
                    {
                        Content = equa.XcoefDen.ToString(),
                        HorizontalContentAlignment = HorizontalAlignment.Center,
                        HorizontalAlignment = HorizontalAlignment.Stretch,
                        VerticalAlignment = VerticalAlignment.Stretch,
                        VerticalContentAlignment = VerticalAlignment.Bottom,
                        FontFamily = new FontFamily("Arial Black"),
                        Width = bi.Width,
                        Height = bi.Height * (85.0 / 122),
                        IsHitTestVisible = false,
                        FontSize = 20 * scaleSize
                    };
                    c.Children.Add(lbDen);

                    Rectangle rect = new Rectangle
                    {
                        VerticalAlignment = VerticalAlignment.Bottom,
                        IsHitTestVisible = false,
                        Height = 2,
                        Width = 30 * scaleSize,
                        Fill = new SolidColorBrush(Colors.Black),
                        Margin = new Thickness(15*scaleSize, 56*scaleSize, 15*scaleSize, 0)
                    };
                    c.Children.Add(rect);
                }
                else if (equa.CcoefDen!=1)
                {
                    Label lbDen = new Label
                    {
                        Content = equa.CcoefDen.ToString(),
                        HorizontalContentAlignment = HorizontalAlignment.Center,
                        HorizontalAlignment = HorizontalAlignment.Stretch,
                        VerticalAlignment = VerticalAlignment.Stretch,
                        VerticalContentAlignment = VerticalAlignment.Bottom,
                        FontFamily = new FontFamily("Arial Black"),
                        Width = bi.Width,
                        Height = bi.Height * (85.0 / 122),
                        IsHitTestVisible = false,
                        FontSize = 20 * scaleSize
                    };
                    c.Children.Add(lbDen);

                    Rectangle rect = new Rectangle
                    {
                        VerticalAlignment = VerticalAlignment.Bottom,
                        IsHitTestVisible = false,
                        Height = 2,
                        Width = 30 * scaleSize,
                        Fill = new SolidColorBrush(Colors.Black),
                        Margin = new Thickness(15 * scaleSize, 56 * scaleSize, 15 * scaleSize, 0)
                    };
                    c.Children.Add(rect);
                }
            }
            else
            {

                if (equa.isX())
                {
                    Label lbX = new Label
                    {
                        Content = "X",
                        HorizontalContentAlignment = HorizontalAlignment.Center,
                        HorizontalAlignment = HorizontalAlignment.Stretch,
                        VerticalContentAlignment = VerticalAlignment.Bottom,
                        FontFamily = new FontFamily("Arial Black"),
                        Width = bi.Width,
                        Height = bi.Height,
                        IsHitTestVisible = false,
                        FontSize = 36 * scaleSize,
                        Margin = new Thickness(0, -23, 0, 0)
                    };
                    c.Children.Add(lbX);
                }

                    Label lbNum = new Label
                    {
                        Content = equa.CcoefNum.ToString(),
                        HorizontalContentAlignment = HorizontalAlignment.Center,
                        HorizontalAlignment = HorizontalAlignment.Stretch,
                        VerticalAlignment = VerticalAlignment.Stretch,
                        VerticalContentAlignment = VerticalAlignment.Bottom,
                        FontFamily = new FontFamily("Arial Black"),
                        Width = bi.Width,
                        Height = bi.Height * (99.0 / 122),
                        IsHitTestVisible = false,
                        FontSize = 20 * scaleSize
                    };
                    if (equa.isX())
                        lbNum.Content = equa.XcoefNum.ToString();
                c.Children.Add(lbNum);

                Console.WriteLine(equa.XcoefDen);
                Console.WriteLine(equa.CcoefDen);
                if (equa.XcoefDen != 1 && equa.isX())
                {
                        Label lbDen = new Label
                        {
                            Content = equa.XcoefDen.ToString(),
                            HorizontalContentAlignment = HorizontalAlignment.Center,
                            HorizontalAlignment = HorizontalAlignment.Stretch,
                            VerticalAlignment = VerticalAlignment.Stretch,
                            VerticalContentAlignment = VerticalAlignment.Bottom,
                            FontFamily = new FontFamily("Arial Black"),
                            Width = bi.Width,
                            Height = bi.Height,
                            IsHitTestVisible = false,
                            FontSize = 20 * scaleSize
                        };
                        c.Children.Add(lbDen);

                        Rectangle rect = new Rectangle
                        {
                            VerticalAlignment = VerticalAlignment.Bottom,
                            IsHitTestVisible = false,
                            Height = 2,
                            Width = 30 * scaleSize,
                            Fill = new SolidColorBrush(Colors.Black),
                            Margin = new Thickness(15 * scaleSize, 94 * scaleSize, 15 * scaleSize, 0)
                        };
                        c.Children.Add(rect);
                }
                else if(equa.CcoefDen!=1)
                {
                        Label lbDen = new Label
                        {
                            Content = equa.CcoefDen.ToString(),
                            HorizontalContentAlignment = HorizontalAlignment.Center,
                            HorizontalAlignment = HorizontalAlignment.Stretch,
                            VerticalAlignment = VerticalAlignment.Stretch,
                            VerticalContentAlignment = VerticalAlignment.Bottom,
                            FontFamily = new FontFamily("Arial Black"),
                            Width = bi.Width,
                            Height = bi.Height,
                            IsHitTestVisible = false,
                            FontSize = 20 * scaleSize
                        };
                        c.Children.Add(lbDen);

                        Rectangle rect = new Rectangle
                        {
                            VerticalAlignment = VerticalAlignment.Bottom,
                            IsHitTestVisible = false,
                            Height = 2,
                            Width = 30 * scaleSize,
                            Fill = new SolidColorBrush(Colors.Black),
                            Margin = new Thickness(15 * scaleSize, 94 * scaleSize, 15 * scaleSize, 0)
                        };
                        c.Children.Add(rect);
                }
            }

            // Adding the weight to the drawing does not put it on a pan: callers add it to
            // PoidsGauche or PoidsDroite, or drop it on one by dragging.
            canvas.Children.Add(c);

            // The Poids stored here is what the pans, the totals and the step rows use later; the
            // x flag keeps x weights apart from constants.
            if (equa.isX())
                PoidsAll.Add(c, new Poids(equa.XcoefNum, equa.XcoefDen, true));
            else
                PoidsAll.Add(c, new Poids(equa.CcoefNum, equa.CcoefDen));

            // The image is returned so a caller can start dragging the new weight with it right
            // away.
            return bi;
        }

        //WINDOWS RESIZING REDIFINITION

        /// <summary>
        /// Redefine Balance's Picture
        /// </summary>
        public void ReplaceBalance()
        {
            // The balance is drawn in a 667 by 424 reference space scaled to three quarters of the
            // window. For a 1200 by 800 window, sL = (900 - 8) / 667 ≈ 1.337 and sH = (600 - 26) /
            // 424 ≈ 1.354.
            double sL = (0.75 * this.Width -8)/ 667;
            double sH = (0.75 * this.Height -26)/ 424;

            // sH * 424 equals 0.75 * Height - 26, so new weights appear 13 units below the bottom
            // of the balance area: 587 for an 800-high window.
            posPoidsCreate = sH * 424 + 13;

            PlateauDroit.Width = sL * 245;
            PlateauGauche.Width = sL * 245;
            Balancier.Width = sL * 505;
            Base.Width = sL * 483;

            PlateauDroit.Height = sH * 64;
            PlateauGauche.Height = sH * 64;
            Balancier.Height = sH * 180;
            Base.Height = sH * 114;

            // Base and beam keep their place in the reference drawing; the pans are placed by
            // ReajusteBalance because their position depends on the tilt.
            Base.Margin = new Thickness(sL * 92, sH * 280, 0, 0);
            Balancier.Margin= new Thickness(sL * 81, sH * 131, 0, 0);

            // The pans' margins and the weights' positions depend on the scale just applied, so
            // they are recomputed right after it.
            ReajusteBalance();
        }

        /// <summary>
        /// Redefine Posision of elements
        /// </summary>
        public void ReajusteBalance()
        {
            double sL = (0.75 * this.Width-8) / 667;
            double sH = (0.75 * this.Height-26) / 424;

            // The totals are rebuilt from the pan dictionaries on every call, so they always match
            // what lies on the pans.
            PoidGauche = 0;
            PoidDroite = 0;

            foreach (Poids poids in PoidsGauche.Values)
            {
                // An x weight counts as its coefficient times the solved x. With UnknowPoid 2, a
                // 3x weight adds 6 to its pan.
                if(poids.Unknow)
                    PoidGauche += poids.Poid * UnknowPoid;
                else
                    PoidGauche += poids.Poid;
            }

            foreach (Poids poids in PoidsDroite.Values)
            {
                if (poids.Unknow)
                    PoidDroite += poids.Poid * UnknowPoid;
                else
                    PoidDroite += poids.Poid;
            }

            Console.WriteLine("############");
            Console.WriteLine(PoidGauche);
            Console.WriteLine(PoidDroite);

            // The tilt grows with the relative difference of the pans up to 6 degrees, and any
            // difference larger than 0.0001 radians gets 4 more degrees, so even a small imbalance
            // shows.
            double ecart = 6 * (Math.PI/180);
            double sum = PoidDroite + PoidGauche;
            double rBalancier = Math.Sqrt(42868.0096);
            double vBalancier = 0.021059687982651284;
            double angle;
            // The pans count as equal up to the rounding of fractions such as 1/3.
            bool unequal = Math.Abs(PoidDroite - PoidGauche) > 1e-9 * Math.Max(1, Math.Abs(PoidDroite) + Math.Abs(PoidGauche));

            // Example: left 3, right 1: (1 - 3) / |4| = -0.5, so angle = -3 degrees, then -4 more
            // gives -7; a negative angle lowers the left end. The absolute value of the sum keeps
            // the sign of the difference when balloons make the sum negative.
            if(sum!=0)
            {
                angle = ecart * Math.Min(Math.Max((PoidDroite - PoidGauche) / Math.Abs(sum), -1), 1);
                if (angle > 0.0001)
                    angle += 4 * ((Math.PI / 180));
                else if (angle < -0.0001)
                    angle -= 4 * ((Math.PI / 180));

                if(unequal)
                {
                    // vBalancier is the angle of the line between the pan anchors; shifting it by
                    // the tilt moves both pans along the circle the beam ends follow.
                    vBalancier += angle;
                }
                else
                    angle=0;
            }else
            {
                // With a zero sum (for example 2 on the left and a -2 balloon on the right) there
                // is nothing to divide by, so the raw difference is clamped to [-1, 1]: -4 becomes
                // -1, then -6 and -4 degrees give the full -10.
                angle = ecart * Math.Min(Math.Max((PoidDroite - PoidGauche) /1, -1), 1);
                if (angle > 0.0001)
                    angle += 4 * ((Math.PI / 180));
                else if (angle < -0.0001)
                    angle -= 4 * ((Math.PI / 180));

                if (unequal)
                {
                    vBalancier += angle;
                }
                else
                    angle = 0;
            }



            // The pan anchors lie on a circle of radius rBalancier around the beam's pivot in the
            // reference drawing; subtracting half the 245-unit pan width turns the anchor into the
            // pan's left edge.
            double pDroiteX = 333.5 + rBalancier * Math.Cos(vBalancier) - 245d / 2;
            double pGaucheX = 333.5 - rBalancier * Math.Cos(vBalancier) - 245d / 2;

            double pDroiteY = 291.2 + rBalancier * Math.Sin(vBalancier) - 60.56;
            double pGaucheY = 291.2 - rBalancier * Math.Sin(vBalancier) - 51.84;

            PlateauDroit.Margin = new Thickness(sL * pDroiteX, sH * pDroiteY, 0, 0);
            PlateauGauche.Margin = new Thickness(sL * pGaucheX, sH * pGaucheY, 0, 0);

            // RotateTransform takes degrees, and a positive angle turns the beam clockwise,
            // lowering its right end, which matches the right pan moving down.
            RotateTransform rt = new RotateTransform(angle *180 / Math.PI);
            Balancier.RenderTransform = rt;
            // ReplacePoids reads the pans' margins, so it has to run after they are set above.
            ReplacePoids();
            // Only a level beam records a step, so tilted states in the middle of a drag never
            // reach the equation grid.
            if(angle==0)
                CheckNewEquation();
        }

        /// <summary>
        /// Redefine Posiion of object on balance
        /// </summary>
        public void ReplacePoids()
        {
            // The pan width, less half the palette weight's width, is split into one slot per
            // weight, and each weight is placed half a slot into its slot. With a 327.6-wide pan,
            // a 60-wide palette weight and 3 weights: maxL ≈ 99.2, giving offsets 49.6, 148.8 and
            // 248.
            double maxL = (PlateauGauche.Width - (Poids0.Width / 2)) / PoidsGauche.Count;
            int i = 0;
            foreach (Canvas poids in PoidsGauche.Keys)
            {
                // Used marks a weight that has lain on a pan; CanvasMouseLeftButtonUp makes a copy
                // for the other pan only for weights not yet marked.
                PoidsGauche[poids].Used = true;
                Canvas.SetLeft(poids, PlateauGauche.Margin.Left + i * maxL + maxL/2);
                Image temp = poids.Children.OfType<Image>().First();
                // Lifting the Canvas by its image's height makes the weight sit on top of the pan.
                Canvas.SetTop(poids, PlateauGauche.Margin.Top - temp.Height);
                i++;
            }

            // With an empty pan the slot width divides by zero, but the loop below then has no
            // weight to place.
            maxL = (PlateauDroit.Width - (Poids0.Width / 2)) / PoidsDroite.Count;
            i = 0;
            foreach (Canvas poids in PoidsDroite.Keys)
            {
                PoidsDroite[poids].Used = true;
                Canvas.SetLeft(poids, PlateauDroit.Margin.Left + i * maxL + maxL / 2);
                Image temp = poids.Children.OfType<Image>().First();
                Canvas.SetTop(poids, PlateauDroit.Margin.Top - temp.Height);
                i++;
            }
        }

        //WINDOWS RESIZING REDIFINITION
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // All geometry is derived from Width and Height, so any size or state change redoes
            // the whole layout.
            ReplaceBalance();
        }

        private void Window_StateChanged(object sender, EventArgs e)
        {
            ReplaceBalance();
        }

        //ON CLICK
        private void ButtonDU_Click(object sender, RoutedEventArgs e)
        {
            PoidDroite++;
            ReajusteBalance();
        }

        private void ButtonDD_Click(object sender, RoutedEventArgs e)
        {
            PoidDroite -= 2;
            if (PoidDroite < 0)
                PoidDroite = 0;
            ReajusteBalance();
        }

        private void ButtonGU_Click(object sender, RoutedEventArgs e)
        {
            PoidGauche++;
            ReajusteBalance();
        }

        private void ButtonGD_Click(object sender, RoutedEventArgs e)
        {
            PoidGauche--;
            if (PoidGauche < 0)
                PoidGauche = 0;
            ReajusteBalance();
        }

        /// <summary>
        /// Generate equation when button is clicking
        /// </summary>
        private void EquationGenerate_Click(object sender, RoutedEventArgs e)
        {
            string equa;
            equa = Equation_Enter.Text;

            // Spaces are dropped, a decimal comma becomes a point and X becomes x, so "2X + 3 =
            // 1,5" is parsed as "2x+3=1.5".
            equa = equa.Replace(" ",string.Empty);
            equa = equa.Replace(",",".");
            equa = equa.Replace("X", "x");
            Console.WriteLine(equa);
            if (equa.Contains("="))
            {
                // Exactly one '=' is needed; text without '=' does nothing at all.
                string[] str = equa.Split('=');
                if (str.Length != 2)
                    return;
                string equaL = str[0];
                string equaR = str[1];

                EquationCoef Left, Right;
                // A malformed number such as "1.2.3" or ".", a second-degree term or a division
                // by zero makes the parser throw, and nothing is drawn.
                try
                {
                    Left = GetCoefFromString(equaL);
                    Right = GetCoefFromString(equaR);
                }
                catch (Exception ex) when (ex is FormatException || ex is ArgumentException)
                {
                    return;
                }

                // Invalid characters on either side make the parser return null. If both sides
                // come back empty, nothing is drawn either.
                if(Left == null || Right == null || (Left.isNull()&&Right.isNull())) return;
                // Solving a·x + b = c·x + d gives x = (d - b) / (a - c). For "2x+3=x+5", x = (5 -
                // 3) / (2 - 1) = 2, so the left pan weighs 2·2 + 3 = 7 and the right 2 + 5 = 7.
                if ((Left - Right).Xcoef == 0)
                {
                    // When both sides are the same, any x fits and 0 is used; when only the x
                    // terms cancel there is no solution and the current pans are left untouched.
                    if ((Left - Right).Ccoef == 0)
                        UnknowPoid = 0;
                    else
                        return;
                }
                else
                    UnknowPoid = (Right.Ccoef - Left.Ccoef) / (Left.Xcoef - Right.Xcoef);

                // The previous weights are dropped from the dictionaries and from the drawing,
                // including any image added through AddButtonClick.
                PoidsAll.Clear();
                PoidsGauche.Clear();
                PoidsDroite.Clear();
                canvas.Children.Clear();

                // Each side is split into its x part and its constant part, giving at most four
                // weights in the order left x, left constant, right x, right constant; zero parts
                // get no weight.
                EquationCoef LeftX = Left.GetXValue();
                EquationCoef LeftC = Left.GetCValue();
                EquationCoef RightX = Right.GetXValue();
                EquationCoef RightC = Right.GetCValue();

                if (!LeftX.isNull())
                {
                    AddPoids(LeftX);
                    // The weight AddPoids just registered is taken as the last entry of PoidsAll
                    // and placed on the left pan.
                    PoidsGauche.Add(PoidsAll.Last().Key, PoidsAll.Last().Value);
                }
                if (!LeftC.isNull())
                {
                    AddPoids(LeftC);
                    PoidsGauche.Add(PoidsAll.Last().Key, PoidsAll.Last().Value);
                }
                if (!RightX.isNull())
                {
                    AddPoids(RightX);
                    PoidsDroite.Add(PoidsAll.Last().Key, PoidsAll.Last().Value);
                }
                if (!RightC.isNull())
                {
                    AddPoids(RightC);
                    PoidsDroite.Add(PoidsAll.Last().Key, PoidsAll.Last().Value);
                }
                // Emptying the grid makes CheckNewEquation restart at step 0 and take the typed
                // equation as its baseline once the balance levels.
                EquationPanel.Children.Clear();
                EquationPanel.RowDefinitions.Clear();
                ReajusteBalance();
            }
        }

        /// <summary>
        /// Extract Coef From Equation
        /// </summary>
        private double[] GetCoefFromString2(string equa)
        {
            
            char[] eqUsedChar = new char[] { 'x', '+', '-', '/', '*', '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', '.' };
            char[] eqNum = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', '.' };

            foreach (char c in equa)
            {
                if (!eqUsedChar.Contains(c))
                    return new double[] { };
            }

            double A = 0;
            double B = 0;
            int start = equa.Length-1;
            string nbr = "";
            double multi = 0;
            bool HasX = false;
            while (start >= 0)
            {
                if (eqNum.Contains(equa[start]))
                    nbr = equa[start] + nbr;
                else
                {
                    
                    if ((equa[start] == 'x') && (!HasX))
                    {
                        HasX = true;
                        start--;
                        if ((start >= 0) && (equa[start] == '*'))
                            start--;
                        else
                            if((start >= 0) && (equa[start] == '/'))
                            return new double[] { };

                        if (nbr == "")
                            multi = 1;
                        continue;
                    }
                    else if (equa[start] == '-')
                    {
                        if (nbr != "")
                        {
                            if (multi == 0)
                                multi = double.Parse(nbr, System.Globalization.CultureInfo.InvariantCulture);
                            else
                                multi *= double.Parse(nbr, System.Globalization.CultureInfo.InvariantCulture);
                        }
                        else if(multi==0)
                                return new double[] { };

                        multi *= -1;
                        
                        if (HasX)
                            A += multi;
                        else
                            B += multi;

                        HasX = false;
                        multi = 0;
                        nbr = "";
                    }
                    else if (equa[start] == '*')
                    {
                        if (multi == 0)
                            multi = double.Parse(nbr, System.Globalization.CultureInfo.InvariantCulture);
                        else
                            multi *= double.Parse(nbr, System.Globalization.CultureInfo.InvariantCulture);
                        nbr = "";
                    }
                    else if (equa[start] == '/')
                    {
                        if (multi == 0)
                            multi = 1/double.Parse(nbr, System.Globalization.CultureInfo.InvariantCulture);
                        else
                            multi *= 1/double.Parse(nbr, System.Globalization.CultureInfo.InvariantCulture);
                        nbr = "";
                    }
                    else if (equa[start] == '+')
                    {
                        if (nbr != "")
                        {
                            if (multi == 0)
                                multi = double.Parse(nbr, System.Globalization.CultureInfo.InvariantCulture);
                            else
                                multi *= double.Parse(nbr, System.Globalization.CultureInfo.InvariantCulture);
                        }
                        else if (multi == 0)
                            return new double[] { };

                        if (HasX)
                            A += multi;
                        else
                            B += multi;

                        HasX = false;
                        multi = 0;
                        nbr = "";
                    }
                    else if (equa[start] == '(')
                    {
                        if(nbr!="")
                        {
                            if (multi == 0)
                                multi = double.Parse(nbr, System.Globalization.CultureInfo.InvariantCulture);
                            else
                                multi *= double.Parse(nbr, System.Globalization.CultureInfo.InvariantCulture);
                            nbr = "";
                        }

                        string temp = "";
                        while (equa[start] != ')')
                        {
                            temp = equa[start] + temp;
                            start--;
                        }
                        start--;
                        double[] tAB = GetCoefFromString2(temp);

                    }
                }
                start--;
            }
            
            if(nbr!="")
            {
                if (multi == 0)
                    multi = double.Parse(nbr, System.Globalization.CultureInfo.InvariantCulture);
                else
                    multi *= double.Parse(nbr, System.Globalization.CultureInfo.InvariantCulture);
            }

            if (HasX)
                A += multi;
            else
                B += multi;

            return new double[]{A,B};
        }

        /// <summary>
        /// Parses one side of an equation into a single EquationCoef. It scans from right to left,
        /// turning numbers, x terms, fractions and parenthesised groups into a list of coefficients
        /// with the operators found between them, then multiplies across each '*' before adding
        /// across each '+'. A subtraction is stored as a '+' followed by a negated coefficient.
        /// </summary>
        private EquationCoef GetCoefFromString(string equa)
        {
            char[] eqUsedChar = new char[] { 'x', '+', '-', '/', '*', '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', '.', '(', ')' };
            char[] eqNum = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', '.' };
            
            // Any other character, letters included, makes the side invalid;
            // EquationGenerate_Click then draws nothing.
            foreach (char c in equa)
            {
                if (!eqUsedChar.Contains(c))
                    return null;
            }

            // The lists are built in right-to-left order: listEquaSignes[i] joins listEquaCoef[i]
            // and listEquaCoef[i + 1].
            List<EquationCoef> listEquaCoef = new List<EquationCoef>();
            List<char> listEquaSignes= new List<char>();

            string nbr = "";
            // True right after an x or a closing parenthesis, whose pending '*' still needs a
            // factor to their left; an operator met next supplies 1 or -1 as that factor.
            bool lastXOrParra = false;

            int start = equa.Length - 1;
            while(start>=0)
            {
                if (eqNum.Contains(equa[start]))
                {
                    // Scanning backwards, each digit goes in front of the number read so far, so
                    // "12" is rebuilt as "1" + "2".
                    nbr = equa[start] + nbr;
                }
                else
                {
                    if (equa[start] == 'x')
                    {
                        // Digits written right after x become its coefficient, so "x3" reads as
                        // 3x; digits written before x are multiplied in through the '*' added
                        // below.
                        if (nbr != "")
                        {
                            EquationCoef eq = new EquationCoef
                            {
                                XcoefNum = double.Parse(nbr, System.Globalization.CultureInfo.InvariantCulture)
                            };
                            listEquaCoef.Add(eq);
                        }
                        else
                        {
                            EquationCoef eq = new EquationCoef
                            {
                                XcoefNum = 1
                            };
                            listEquaCoef.Add(eq);
                        }
                        // The '*' ties the x term to whatever stands to its left: "2x" gives the
                        // list [x, 2] with one '*', which the product pass turns into 2x.
                        listEquaSignes.Add('*');
                        lastXOrParra = true;
                    }
                    else if (equa[start] == ')')
                    {
                        if (nbr != "")
                        {
                            EquationCoef eq = new EquationCoef
                            {
                                CcoefNum = double.Parse(nbr, System.Globalization.CultureInfo.InvariantCulture)
                            };
                            listEquaCoef.Add(eq);
                        }
                        else
                        {
                            EquationCoef eq = new EquationCoef
                            {
                                CcoefNum = 1
                            };
                            listEquaCoef.Add(eq);
                        }

                        listEquaSignes.Add('*');

                        // Digits right after the ')' were pushed above as a factor, so "(x+1)3"
                        // becomes 3 times the group. A missing '(' ends the parse with an empty
                        // coefficient.
                        start--;
                        if (start == -1)
                            return new EquationCoef();
                        string temp="";
                        int nbrP = 0;
                        // nbrP counts nested groups so that only the matching '(' stops the copy;
                        // the '(' itself is skipped by the start-- at the end of the outer loop.
                        while (!(equa[start] == '(' && nbrP==0))
                        {
                            temp = equa[start] + temp;
                            if (equa[start] == ')')
                                nbrP++;
                            if (equa[start] == '(')
                                nbrP--;
                            start--;
                            if (start == -1)
                                return new EquationCoef();
                        }

                        // The group's inner text is parsed by the same method and enters the list
                        // as one coefficient.
                        EquationCoef eq2 = GetCoefFromString(temp);
                        listEquaCoef.Add(eq2);
                        listEquaSignes.Add('*');
                        lastXOrParra = true;
                    }
                    else if (equa[start] == '+')
                    {
                        if (nbr != "")
                        {
                            EquationCoef eq = new EquationCoef
                            {
                                CcoefNum = double.Parse(nbr, System.Globalization.CultureInfo.InvariantCulture)
                            };
                            listEquaCoef.Add(eq);
                        }
                        else
                        {
                            // A '+' with no number on its right is accepted only after an x or a
                            // group, where 1 is pushed as their missing factor; any other empty
                            // term ends the parse with an empty coefficient.
                            if(lastXOrParra)
                            {
                                EquationCoef eq = new EquationCoef
                                {
                                    CcoefNum = 1
                                };
                                listEquaCoef.Add(eq);
                            }else
                                return new EquationCoef();
                        }
                        lastXOrParra = false;
                        listEquaSignes.Add('+');
                    }
                    else if (equa[start] == '-')
                    {
                        // A '-' pushes its number negated and is recorded as '+'. For "5-x": x,
                        // then -1 as its factor, then 5, giving -x + 5.
                        if (nbr != "")
                        {
                            EquationCoef eq = new EquationCoef
                            {
                                CcoefNum = -1 * double.Parse(nbr, System.Globalization.CultureInfo.InvariantCulture)
                            };
                            listEquaCoef.Add(eq);
                        }
                        else
                        {
                            if (lastXOrParra)
                            {
                                EquationCoef eq = new EquationCoef
                                {
                                    CcoefNum = -1
                                };
                                listEquaCoef.Add(eq);
                            }
                        }
                        lastXOrParra = false;

                        listEquaSignes.Add('+');
                    }
                    else if (equa[start] == '*')
                    {
                        if (nbr != "")
                        {
                            EquationCoef eq = new EquationCoef
                            {
                                CcoefNum = double.Parse(nbr, System.Globalization.CultureInfo.InvariantCulture)
                            };
                            listEquaCoef.Add(eq);
                        }
                        else
                        {
                            // A '*' with no number on its right needs an x or a group there, which
                            // gets 1 as its partner; otherwise the side parses as empty.
                            if (lastXOrParra)
                            {
                                EquationCoef eq = new EquationCoef
                                {
                                    CcoefNum = 1
                                };
                                listEquaCoef.Add(eq);
                            }else
                                return new EquationCoef();
                        }
                       
                        listEquaSignes.Add('*');

                        lastXOrParra = false;
                    }
                    else if (equa[start] == '/')
                    {
                        // "a/b" is read as a times 1/b, with 1/b stored as CcoefNum 1 over
                        // CcoefDen b. Chained divisions work out left to right: "8/4/2" gives 8 ·
                        // 1/4 · 1/2 = 1.
                        if (nbr != "")
                        {
                            EquationCoef eq = new EquationCoef
                            {
                                CcoefNum = 1,
                                CcoefDen = double.Parse(nbr, System.Globalization.CultureInfo.InvariantCulture)
                            };
                            listEquaCoef.Add(eq);
                        }
                        else
                        {
                            // A '/' followed directly by x or a group, as in "6/x", makes the
                            // whole side an empty coefficient.
                            return new EquationCoef();
                        }

                        listEquaSignes.Add('*');
                        
                        lastXOrParra = false;
                    }
                    nbr = "";
                }
                start--;
            }

            // The leftmost number closes the list. With no number there, a trailing '*' still
            // needs 1 as its factor, and a leading '+' or '-' gets a zero term: "-x" becomes [x,
            // -1, 0] and evaluates to -x.
            if (nbr != "")
            {
                EquationCoef eq = new EquationCoef
                {
                    CcoefNum = double.Parse(nbr, System.Globalization.CultureInfo.InvariantCulture)
                };
                listEquaCoef.Add(eq);
            }
            else
            {
                if (listEquaSignes.Count > 0 && listEquaSignes.Last() == '*')
                {
                    EquationCoef eq = new EquationCoef
                    {
                        CcoefNum = 1
                    };
                    listEquaCoef.Add(eq);
                }
                else
                {
                    EquationCoef eq = new EquationCoef();
                    listEquaCoef.Add(eq);
                }
            }


            // A '-' with no term on its right adds a sign without a coefficient. For "3-", this
            // leaves one coefficient and one sign, and dropping the last sign leaves just 3.
            if (listEquaSignes.Count == listEquaCoef.Count)
                listEquaSignes.RemoveAt(listEquaSignes.Count - 1);

            // Products are reduced first so they bind tighter than sums: each '*' merges its two
            // neighbours into one coefficient and is removed. [3, x, 2] with signs ['+', '*']
            // becomes [3, 2x] with ['+'].
            while (listEquaSignes.Contains('*'))
            {
                start = listEquaSignes.IndexOf('*');
                EquationCoef newEq = listEquaCoef[start] * listEquaCoef[start + 1];
                listEquaCoef.RemoveAt(start + 1);
                listEquaCoef[start] = newEq;
                listEquaSignes.RemoveAt(start);
            }

            // What remains is a chain of '+' signs, folded from the first coefficient: [3, 2x]
            // gives 3 + 2x.
            start = 1;
            EquationCoef final = listEquaCoef[0];
            foreach (char ch in listEquaSignes)
            {
                if (ch == '+')
                    final = final + listEquaCoef[start];
                else if (ch == '-')
                    final = listEquaCoef[start] - final;

                start++;
            }
            final.Simplify();
            Console.WriteLine("////////////////////////");
            Console.WriteLine("Final Equation : {0}",final.ToString());

            Console.WriteLine("////////////////////////");
            return final;
        }

        /// <summary>
        /// Add any Image
        /// </summary>
        private void AddButtonClick(object sender, RoutedEventArgs e)
        {
            // Configure open file dialog box      
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            // The chosen picture is only shown on the drawing surface: it is not put in PoidsAll,
            // so it weighs nothing, and the next typed equation, regrouping, multiply or divide
            // clears it.
            dlg.Filter = "Image Files (*.jpg; *.jpeg; *.gif; *.bmp)|*.jpg; *.jpeg; *.gif; *.bmp";

            // Show open file dialog box
            Nullable<bool> result = dlg.ShowDialog();
            // Process open file dialog box results
            if (result == true)
            {
                // Open document
                BitmapImage bipTemp = new BitmapImage(new Uri(dlg.FileName));
                Image image = new Image
                {
                    Source = bipTemp
                };
                Canvas.SetLeft(image, 0);
                Canvas.SetTop(image, 0);
                canvas.Children.Add(image);
            }
        }

        /// <summary>
        /// Generate Equation
        /// </summary>
        private void CheckNewEquation()
        {
            // An empty grid means a fresh start, either after loading or after a typed equation:
            // steps restart at 0 and the next state is always written.
            if (EquationPanel.Children.Count == 0)
            {
                Etape = 0;
                oldEqua = "";
            }

            double gauchePX;
            double gaucheP;
            double droitePX;
            double droiteP;

            gauchePX = 0;
            gaucheP = 0;
            droitePX = 0;
            droiteP = 0;

            string equa = "";

            // Raw coefficients are summed here, not weights multiplied by UnknowPoid, because the
            // row shows the equation itself: two x weights of 1 make "2x" whatever x is.
            foreach(Poids p in PoidsGauche.Values)
            {
                if (p.Unknow)
                    gauchePX += p.Poid;
                else
                    gaucheP += p.Poid;
            }

            foreach (Poids p in PoidsDroite.Values)
            {
                if (p.Unknow)
                    droitePX += p.Poid;
                else
                    droiteP += p.Poid;
            }
            double newGauchePX, newGaucheP, newDroitePX, newDroiteP;
            // Rounding to two places keeps sums of fractions such as 1/3 + 1/3 from showing long
            // decimals, and it is also what the differences are taken from.
            newGauchePX = Math.Round(gauchePX,2);
            newGaucheP = Math.Round(gaucheP, 2);

            newDroitePX = Math.Round(droitePX, 2);
            newDroiteP = Math.Round(droiteP, 2);

            // On a fresh start the baseline is the current state, so step 0 shows no difference
            // row.
            if (EquationPanel.Children.Count == 0)
            {
                oldEquaCoef = new double[] { newGauchePX, newGaucheP, newDroitePX, newDroiteP };
            }
            // This text of the unrounded sums is compared with oldEqua below, because
            // ReajusteBalance calls this method on every level redraw, including a resize.
            equa += gauchePX.ToString() + " , ";
            equa += gaucheP.ToString() + " , ";
            equa += droitePX.ToString() + " , ";
            equa += droiteP.ToString();


            // A row is written only when the sums changed since the last call, or the grid is
            // empty.
            if ((oldEqua != equa)||(EquationPanel.Children.Count==0))
            {
                // Change of each term since the last written step, in the order of oldEquaCoef.
                // Adding 3 to both sides of "2x + 3 = 5" gives {0, 3, 0, 3}.
                double[] ecart = new double[] { newGauchePX - oldEquaCoef[0], newGaucheP - oldEquaCoef[1], newDroitePX - oldEquaCoef[2], newDroiteP - oldEquaCoef[3] };

                if(EquationPanel.Children.Count!=0)
                {
                    Brush b = new SolidColorBrush(Colors.Green);
                    Brush bL = new SolidColorBrush(Colors.Red);


                        string equaNew = "";

                    // After the first step, each new step is preceded by a row showing what
                    // changed, then a black line, then the new equation. Columns are: 0 step, 1
                    // left x, 2 sign, 3 left constant, 4 '=', 5 right x, 6 sign, 7 right constant.
                    EquationPanel.RowDefinitions.Add(new RowDefinition { Height = new GridLength(25) });
                    if (IsMutiple==0)
                    {

                        // Changes show in green when positive and red when negative, and a change
                        // of exactly 1 in x shows no digit: 2 gives "+ 2x", 1 gives "+ x", -3
                        // gives "-3x".
                        if (ecart[0] != 0)
                        {
                            equaNew = "";
                            if (ecart[0] > 0)
                                equaNew = "+ ";
                            if (ecart[0] != 1)
                                equaNew += ecart[0].ToString();

                            Label lbEcartGauchePX = new Label
                            {
                                Content = equaNew + "x",
                                HorizontalAlignment = System.Windows.HorizontalAlignment.Right,
                                HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right,
                                Foreground = (ecart[0] > 0) ? b : bL
                            };
                            lbEcartGauchePX.SetValue(Grid.ColumnProperty, 1);
                            lbEcartGauchePX.SetValue(Grid.RowProperty, EquationPanel.RowDefinitions.Count - 1);

                            EquationPanel.Children.Add(lbEcartGauchePX);
                        }

                        if (ecart[1] != 0)
                        {
                            equaNew = "";

                            if (ecart[1] > 0)
                                equaNew = "+ ";
                            Label lbEcartGaucheP = new Label
                            {
                                Content = equaNew + ecart[1].ToString(),
                                Margin = new Thickness(0, 0, 0, 0),
                                HorizontalAlignment = System.Windows.HorizontalAlignment.Right,
                                HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right,
                                Foreground = (ecart[1] > 0) ? b : bL
                            };
                            lbEcartGaucheP.SetValue(Grid.ColumnProperty, 3);
                            lbEcartGaucheP.SetValue(Grid.RowProperty, EquationPanel.RowDefinitions.Count - 1);

                            EquationPanel.Children.Add(lbEcartGaucheP);
                        }


                        if (ecart[2] != 0)
                        {
                            equaNew = "";
                            if (ecart[2] > 0)
                                equaNew = "+ ";
                            if (ecart[2] != 1)
                                equaNew += ecart[2].ToString();

                            Label lbEcartDroitePX = new Label
                            {
                                Content = equaNew + "x",
                                HorizontalAlignment = System.Windows.HorizontalAlignment.Right,
                                HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right,
                                Foreground = (ecart[2] > 0) ? b : bL
                            };
                            lbEcartDroitePX.SetValue(Grid.ColumnProperty, 5);
                            lbEcartDroitePX.SetValue(Grid.RowProperty, EquationPanel.RowDefinitions.Count - 1);

                            EquationPanel.Children.Add(lbEcartDroitePX);
                        }

                        if (ecart[3] != 0)
                        {
                            equaNew = "";
                            if (ecart[3] > 0)
                                equaNew = "+ ";

                            Label lbEcartDroiteP = new Label
                            {
                                Content = equaNew + ecart[3].ToString(),
                                HorizontalAlignment = System.Windows.HorizontalAlignment.Right,
                                HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right,
                                Foreground = (ecart[3] > 0) ? b : bL
                            };
                            lbEcartDroiteP.SetValue(Grid.ColumnProperty, 7);
                            lbEcartDroiteP.SetValue(Grid.RowProperty, EquationPanel.RowDefinitions.Count - 1);

                            EquationPanel.Children.Add(lbEcartDroiteP);
                        }
                    }else
                    {
                        // After a multiply or divide, the row shows the factor in place of
                        // differences, once for each term that was not zero before the operation.
                        if (IsMutiple == 1)
                            equaNew = "*";
                        else
                            equaNew = "/";
                        int i=1;
                        while(i<8)
                        {
                            // Columns 1, 3, 5 and 7 map through (i - 1) / 2 to indexes 0 to 3 of
                            // oldEquaCoef, so a term that was absent gets no factor label.
                            if(oldEquaCoef[(i-1)/2]==0)
                            {

                            }
                            else
                            {
                                Label lbMultiple = new Label
                                {
                                    Content = equaNew + CoefMultiple.ToString(),
                                    HorizontalAlignment = System.Windows.HorizontalAlignment.Right,
                                    HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right,
                                    Foreground = (IsMutiple==1) ? b : bL
                                };
                                lbMultiple.SetValue(Grid.RowProperty, EquationPanel.RowDefinitions.Count - 1);
                                lbMultiple.SetValue(Grid.ColumnProperty, i);
                                EquationPanel.Children.Add(lbMultiple);
                            }
                            i += 2;
                        }
                    }

                    // The separator line spans the seven term columns and leaves the step column
                    // empty.
                    EquationPanel.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                    Rectangle r = new Rectangle
                    {
                        Margin = new Thickness(0, 0, 0, 0),
                        Height = 3,
                        Fill = new SolidColorBrush(Colors.Black)
                    };
                    r.SetValue(Grid.RowProperty, EquationPanel.RowDefinitions.Count - 1);
                    r.SetValue(Grid.ColumnSpanProperty, 7);
                    r.SetValue(Grid.ColumnProperty, 1);

                    EquationPanel.Children.Add(r);
                }

                // The equation row itself: "2x - 3 = 5" puts "2x" in column 1, "-" in 2, "3" in 3,
                // "=" in 4 and "5" in 7.
                EquationPanel.RowDefinitions.Add(new RowDefinition { Height = new GridLength(25) });


                Label etapeLb = new Label
                {
                    Content = "Etape " + Etape.ToString() + " |"
                };
                etapeLb.SetValue(Grid.ColumnProperty, 0);
                etapeLb.SetValue(Grid.RowProperty, EquationPanel.RowDefinitions.Count - 1);
                EquationPanel.Children.Add(etapeLb);

                string equaLabel = "";

                
                // An x coefficient of 1 is written as plain "x"; a negative one keeps its minus
                // sign, as in "-2x".
                if(newGauchePX!=0)
                {
                    if (newGauchePX != 1)
                        equaLabel += newGauchePX.ToString();
                    equaLabel += "x";

                    Label lb1 = new Label
                    {
                        Content = equaLabel,
                        HorizontalAlignment = System.Windows.HorizontalAlignment.Right,
                        HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right
                    };
                    lb1.SetValue(Grid.ColumnProperty, 1);
                    lb1.SetValue(Grid.RowProperty, EquationPanel.RowDefinitions.Count - 1);

                    EquationPanel.Children.Add(lb1);

                    equaLabel = "";

                    // The "+" between the terms is shown only when both an x term and a positive
                    // constant are present; a negative constant gets its "-" in the same column
                    // below and its absolute value in the next.
                    if (newGaucheP > 0)
                    {
                        Label lb1bis = new Label
                        {
                            Content = "+"
                        };
                        lb1bis.SetValue(Grid.ColumnProperty, 2);
                        lb1bis.SetValue(Grid.RowProperty, EquationPanel.RowDefinitions.Count - 1);
                        EquationPanel.Children.Add(lb1bis);
                    }
                }
                if(newGaucheP!=0)
                {
                    if (newGaucheP < 0)
                    {
                        Label lb1bis = new Label
                        {
                            Content = "-"
                        };
                        lb1bis.SetValue(Grid.ColumnProperty, 2);
                        lb1bis.SetValue(Grid.RowProperty, EquationPanel.RowDefinitions.Count - 1);
                        EquationPanel.Children.Add(lb1bis);
                    }

                    Label lb2 = new Label
                    {
                        Content = Math.Abs(newGaucheP).ToString(),
                        HorizontalAlignment = System.Windows.HorizontalAlignment.Right,
                        HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right
                    };
                    lb2.SetValue(Grid.ColumnProperty, 3);
                    lb2.SetValue(Grid.RowProperty, EquationPanel.RowDefinitions.Count - 1);

                    EquationPanel.Children.Add(lb2);
                }

                // A side with neither term is written as "0" so every row keeps both sides of the
                // '='.
                if(newGauchePX==0&&newGaucheP==0)
                {
                    Label lb2 = new Label
                    {
                        Content = "0",
                        HorizontalAlignment = System.Windows.HorizontalAlignment.Right,
                        HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right
                    };
                    lb2.SetValue(Grid.ColumnProperty, 3);
                    lb2.SetValue(Grid.RowProperty, EquationPanel.RowDefinitions.Count - 1);

                    EquationPanel.Children.Add(lb2);
                }

                Label eqL = new Label
                {
                    Content = "="
                };
                eqL.SetValue(Grid.ColumnProperty, 4);
                eqL.SetValue(Grid.RowProperty, EquationPanel.RowDefinitions.Count - 1);
                EquationPanel.Children.Add(eqL);
                if (newDroitePX!=0)
                {
                    equaLabel = "";

                    if (newDroitePX != 1)
                        equaLabel += newDroitePX.ToString();
                    equaLabel += "x";

                    Label lb3 = new Label
                    {
                        Content = equaLabel,
                        HorizontalAlignment = System.Windows.HorizontalAlignment.Right,
                        HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right
                    };
                    lb3.SetValue(Grid.ColumnProperty, 5);
                    lb3.SetValue(Grid.RowProperty, EquationPanel.RowDefinitions.Count - 1);

                    EquationPanel.Children.Add(lb3);
                    if (newDroiteP > 0)
                    {
                        Label lb3bis = new Label
                        {
                            Content = "+"
                        };
                        lb3bis.SetValue(Grid.ColumnProperty, 6);
                        lb3bis.SetValue(Grid.RowProperty, EquationPanel.RowDefinitions.Count - 1);
                        EquationPanel.Children.Add(lb3bis);
                    }
                }

                if (newDroiteP!=0)
                {
                    if (newDroiteP < 0)
                    {
                        Label lb3bis = new Label
                        {
                            Content = "-"
                        };
                        lb3bis.SetValue(Grid.ColumnProperty, 6);
                        lb3bis.SetValue(Grid.RowProperty, EquationPanel.RowDefinitions.Count - 1);
                        EquationPanel.Children.Add(lb3bis);
                    }
                    Label lb4 = new Label
                    {
                        Content = Math.Abs(newDroiteP).ToString(),
                        HorizontalAlignment = System.Windows.HorizontalAlignment.Right,
                        HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right
                    };
                    lb4.SetValue(Grid.ColumnProperty, 7);
                    lb4.SetValue(Grid.RowProperty, EquationPanel.RowDefinitions.Count - 1);

                    EquationPanel.Children.Add(lb4);
                }
                if(newDroitePX==0&&newDroiteP==0)
                {
                    Label lb4 = new Label
                    {
                        Content = "0",
                        HorizontalAlignment = System.Windows.HorizontalAlignment.Right,
                        HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right
                    };
                    lb4.SetValue(Grid.ColumnProperty, 7);
                    lb4.SetValue(Grid.RowProperty, EquationPanel.RowDefinitions.Count - 1);

                    EquationPanel.Children.Add(lb4);
                }
                // "EUREKA" marks a solved state: a lone 1x on one side and no x on the other, with
                // no constant beside it on the x side.
                if ((newGauchePX == 1 && newGaucheP == 0 && newDroitePX == 0) || (newGauchePX == 0 && newDroiteP == 0 && newDroitePX == 1))
                {
                    EquationPanel.RowDefinitions.Add(new RowDefinition { Height = new GridLength(25) });

                    Label lb5 = new Label
                    {
                        Content = "EUREKA",
                        Foreground = new SolidColorBrush(Colors.Purple),
                        HorizontalAlignment = System.Windows.HorizontalAlignment.Right,
                        HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right
                    };
                    lb5.SetValue(Grid.ColumnProperty, 0);
                    lb5.SetValue(Grid.RowProperty, EquationPanel.RowDefinitions.Count - 1);
                    lb5.SetValue(Grid.ColumnSpanProperty, 8);
                    EquationPanel.Children.Add(lb5);

                    
                }

                // The baseline moves to this row, so the next difference row compares against it.
                Etape++;
                oldEquaCoef = new double[] { newGauchePX, newGaucheP, newDroitePX, newDroiteP };

                Scroll.ScrollToBottom();
            }
            // The multiply or divide marker is cleared on every call, whether or not a row was
            // written, so it applies only to the first balanced check after that operation.
            IsMutiple = 0;
            oldEqua = equa;

        }

        /// <summary>
        /// Detect if Image is clicked
        /// </summary>
        private void CanvasMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Labels and bars are not hit-testable, so a click on a weight's text still reports
            // its image here.
            Image clickedItem = e.Source as Image;
            // Capturing the mouse sends the move and button-up events to the canvas even when the
            // pointer leaves it during the drag.
            if ((clickedItem != null)&&(canvas.CaptureMouse()))
            {
                mousePosition = e.GetPosition(canvas);
                draggedImage = clickedItem;
                // The nearest Canvas above the image is the weight's own Canvas from AddPoids,
                // which is the key in the dictionaries.
                Canvas temp = FindAnchestor<Canvas>(draggedImage);
                while (PoidsGauche.ContainsKey(temp))
                    PoidsGauche.Remove(temp);
                while (PoidsDroite.ContainsKey(temp))
                    PoidsDroite.Remove(temp);
                // Raising the weight keeps it drawn above the others while it moves; button-up
                // sets it back to 0.
                Panel.SetZIndex(temp, 1);
                // The lifted weight no longer counts on its pan, so the beam reacts as soon as it
                // is picked up.
                ReajusteBalance();
            }
        }

        private void CanvasMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            Image clickedItem = e.Source as Image;
            // Only a weight can be flipped: an image added through AddButtonClick has no value.
            if ((clickedItem != null) && PoidsAll.ContainsKey(FindAnchestor<Canvas>(clickedItem)) && (canvas.CaptureMouse()))
            {
                // The old position is kept so the replacement weight appears exactly where the
                // clicked one was.
                Canvas temp = FindAnchestor<Canvas>(clickedItem);
                double left = Canvas.GetLeft(temp);
                double top = Canvas.GetTop(temp);

                PoidsGauche.Remove(temp);
                PoidsDroite.Remove(temp);

                // The weight is rebuilt from the coefficient that Invert leaves, which can switch
                // it between weight and balloon images.
                EquationCoef equa = new EquationCoef(PoidsAll[temp]);
                equa.Invert();

                while (PoidsAll.ContainsKey(temp))
                    PoidsAll.Remove(temp);
                
                canvas.Children.Remove(temp);

                // The new weight gets a new Canvas and a new entry in PoidsAll, and it is dragged
                // from here, with the mouse already captured above.
                Image clickedItemC = AddPoids(equa);


                if (clickedItemC != null)
                {
                    mousePosition = e.GetPosition(canvas);
                    draggedImage = clickedItemC;
                    temp = FindAnchestor<Canvas>(draggedImage);
                    Canvas.SetLeft(temp, left);
                    Canvas.SetTop(temp, top);
                }

                ReajusteBalance();
            }
        }

        /// <summary>
        /// Detect mouse up and replace image in the corrrect part
        /// </summary>
        private void CanvasMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (draggedImage != null)
            {
                // Capture is released first, so later clicks reach their own targets again.
                canvas.ReleaseMouseCapture();
                Canvas temp = FindAnchestor<Canvas>(draggedImage);
                Panel.SetZIndex(temp, 0);

                // When BothSide is checked, a weight placed on a pan for the first time gets a
                // twin on the other pan, so the balance stays level.
                bool bothSide = BothSide.IsChecked.Value;
                double sizeX = (0.75 * this.Width-8) / 667;
                double sizeY = (0.75 * this.Height-26) / 424;
                // The drop zone is judged from the centre of the weight's image.
                double poidsMiddleH = Canvas.GetLeft(temp) + draggedImage.Width / 2;
                double poidsMiddleV = Canvas.GetTop(temp) + draggedImage.Height / 2;


                // Zones are in reference units scaled like the balance. For a 1200 by 800 window:
                // left pan when the centre is between 0 and about 334 across and above about 574
                // down, right pan between about 558 and 892, the removal zone between about 357
                // and 535 below 574. A weight dropped anywhere else stays on the surface but on no
                // pan.
                if ((poidsMiddleH > 0) && (poidsMiddleH < 250 * sizeX) && (poidsMiddleV < sizeY * 424))
                {
                    PoidsGauche.Add(temp, PoidsAll[temp]);
                    // Used is still false only for a weight never placed on a pan, since
                    // ReplacePoids sets it; this check runs before ReajusteBalance for that
                    // reason.
                    if ((!PoidsAll[temp].Used) && bothSide)
                    {
                        AddPoids(new EquationCoef(PoidsAll[temp]));
                        PoidsDroite.Add(PoidsAll.Last().Key, PoidsAll.Last().Value);
                    }
                }
                else if ((poidsMiddleH > 417 * sizeX) && (poidsMiddleH < 667 * sizeX) && (poidsMiddleV < sizeY * 424))
                {
                    PoidsDroite.Add(temp, PoidsAll[temp]);
                    if ((!PoidsAll[temp].Used) && bothSide)
                    {
                        AddPoids(new EquationCoef(PoidsAll[temp]));
                        PoidsGauche.Add(PoidsAll.Last().Key, PoidsAll.Last().Value);
                    }
                }
                else if ((poidsMiddleH > 267 * sizeX) && (poidsMiddleH < 400 * sizeX) && (poidsMiddleV > sizeY * 424))
                {
                    // Dropping a weight below the balance, between the two pans, deletes it from
                    // the drawing and from PoidsAll.
                    PoidsAll.Remove(temp);
                    canvas.Children.Remove(temp);
                }
                draggedImage = null;

                ReajusteBalance();
            }
        }

        private void CanvasMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Right-button drags start in CanvasMouseRightButtonDown and end through the same drop
            // logic as left-button drags.
            CanvasMouseLeftButtonUp(sender, e);
        }

        /// <summary>
        /// Move Objects
        /// </summary>
        private void CanvasMouseMove(object sender, MouseEventArgs e)
        {
            if (draggedImage != null)
            {
                Point curPosition = e.GetPosition(canvas);
                // Moving by the change since the last event keeps the grab point under the
                // pointer, wherever on the image the drag started.
                Vector delta = curPosition - mousePosition;
                mousePosition = curPosition;
                Canvas temp = FindAnchestor<Canvas>(draggedImage);
                // Only the left edge is clamped at 0; the weight can go past the other edges.
                double newX = Math.Max(Canvas.GetLeft(temp) + delta.X, 0);
                Canvas.SetLeft(temp, newX);
                Canvas.SetTop(temp, Canvas.GetTop(temp) + delta.Y);

            }
        }

        /// <summary>
        /// Find ancestor of Canvas
        /// </summary>
        private static T FindAnchestor<T>(DependencyObject current)
            where T : DependencyObject
        {
            do
            {
                // The search starts with the element itself, then follows its visual parents.
                if (current is T)
                {
                    return (T)current;
                }
                current = VisualTreeHelper.GetParent(current);
            }
            while (current != null);
            // Returns null when no ancestor of type T exists.
            return null;
        }

        /// <summary>
        /// If coef change, change weigh
        /// </summary>
        private void PoidsCoef_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            ReadaptePreview();
        }

        /// <summary>
        /// If coef change, change weigh
        /// </summary>
        private void PoidsUnknow_Checked(object sender, RoutedEventArgs e)
        {
            ReadaptePreview();
        }

        private void ReadaptePreview()
        {
            // Event handlers can call this while InitializeComponent is still running; loaded
            // keeps the update until every named control is assigned.
            if(loaded)
            {
                double num = PoidsCoef_Num.Value.Value;
                double den = PoidsCoef_Den.Value.Value;
                // A negative numerator shows the balloon preview and hides the weight preview;
                // zero or above shows the weight.
                if(num<0)
                {
                    PoidsPositif.Visibility = Visibility.Hidden;
                    PoidsNegatif.Visibility = Visibility.Visible;
                    if (PoidsUnknow.IsChecked.Value)
                    {
                        Poids1.Source = new BitmapImage(new Uri("pack://application:,,,/Image/Ballon2.png"));
                        PoidsPreviewN_X.Content = "X";
                    }
                    else
                    {
                        Poids1.Source = new BitmapImage(new Uri("pack://application:,,,/Image/Ballon.png"));
                        PoidsPreviewN_X.Content = "";

                    }
                    PoidsPreviewN_Num.Content = num.ToString();
                    // A denominator of 1 hides the fraction bar and clears the denominator label,
                    // as AddPoids does for real weights.
                    if (den==1)
                    {
                        PoidsPreviewN_Barre.Visibility = Visibility.Hidden;
                        PoidsPreviewN_Den.Content = "";
                    }
                    else
                    {
                        PoidsPreviewN_Barre.Visibility = Visibility.Visible;
                        PoidsPreviewN_Den.Content = den.ToString();

                    }
                }
                else
                {
                    PoidsPositif.Visibility = Visibility.Visible;
                    PoidsNegatif.Visibility = Visibility.Hidden;
                    if (PoidsUnknow.IsChecked.Value)
                    {
                        Poids0.Source = new BitmapImage(new Uri("pack://application:,,,/Image/Poids_9.png"));
                        PoidsPreviewP_X.Content = "X";
                    }
                    else
                    {
                        Poids0.Source = new BitmapImage(new Uri("pack://application:,,,/Image/Poids_1.png"));
                        PoidsPreviewP_X.Content = "";

                    }
                    PoidsPreviewP_Num.Content = num.ToString();
                    
                    if (den == 1)
                    {
                        PoidsPreviewP_Barre.Visibility = Visibility.Hidden;
                        PoidsPreviewP_Den.Content = "";
                    }
                    else
                    {
                        PoidsPreviewP_Barre.Visibility = Visibility.Visible;
                        PoidsPreviewP_Den.Content = den.ToString();

                    }
                }
            }
        }

        private void Poids_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            double num = PoidsCoef_Num.Value.Value;
            double den = PoidsCoef_Den.Value.Value;
            Image clickedItem;
            // Clicking the palette preview creates a weight with the chosen numerator, denominator
            // and x flag below the balance; it lies on no pan until dropped on one.
            if (PoidsUnknow.IsChecked.Value)
                clickedItem = AddPoids(new EquationCoef { XcoefNum = num , XcoefDen = den});
            else
                clickedItem = AddPoids(new EquationCoef { CcoefNum = num, CcoefDen = den });


            // The new weight is dragged at once, so pressing on the preview and moving the pointer
            // carries it away.
            if ((clickedItem != null) && (canvas.CaptureMouse()))
            {
                mousePosition = e.GetPosition(canvas);
                draggedImage = clickedItem;
            }
        }

        private void Regrouper_Click(object sender, RoutedEventArgs e)
        {
            // Regrouping replaces each pan's weights by at most one x weight and one constant
            // weight holding their sums.
            double GX=0;
            double GC=0;
            double DX=0;
            double DC=0;
            foreach (Poids p in PoidsGauche.Values)
            {
                if (p.Unknow)
                    GX += p.Poid;
                else
                    GC += p.Poid;
            }

            foreach (Poids p in PoidsDroite.Values)
            {
                if (p.Unknow)
                    DX += p.Poid;
                else
                    DC += p.Poid;
            }

            // The dictionaries and the drawing are emptied before the grouped weights are added,
            // so nothing from before stays behind.
            PoidsAll.Clear();
            PoidsGauche.Clear();
            PoidsDroite.Clear();
            canvas.Children.Clear();


            // A zero sum gets no weight, so a pan whose x terms cancel keeps only its constant.
            if(GX!=0)
            {
                AddPoids(new EquationCoef { XcoefNum = GX });
                PoidsGauche.Add(PoidsAll.Last().Key, PoidsAll.Last().Value);
            }
            if (GC != 0)
            {
                AddPoids(new EquationCoef { CcoefNum = GC});
                PoidsGauche.Add(PoidsAll.Last().Key, PoidsAll.Last().Value);
            }
            if (DX != 0)
            {
                AddPoids(new EquationCoef { XcoefNum = DX });
                PoidsDroite.Add(PoidsAll.Last().Key, PoidsAll.Last().Value);
            }
            if (DC != 0)
            {
                AddPoids(new EquationCoef { CcoefNum = DC});
                PoidsDroite.Add(PoidsAll.Last().Key, PoidsAll.Last().Value);
            }



            ReajusteBalance();

        }

        private void Multiply_Click(object sender, RoutedEventArgs e)
        {
            double S = (double)MultiplyCoef.Value.Value;

            // The sums are built with the Poids operators rather than from Poid values, and
            // multiplied as Poids below; each Unknow flag sets the kind of weight rebuilt.
            Poids GX = new Poids { PoidNum = 0, Unknow = true };
            Poids GC = new Poids { PoidNum = 0 , Unknow = false};
            Poids DX = new Poids { PoidNum = 0, Unknow = true };
            Poids DC = new Poids { PoidNum = 0, Unknow = false };

            foreach (Poids p in PoidsGauche.Values)
            {
                if (p.Unknow)
                    GX +=  p;
                else
                    GC += p;
            }

            foreach (Poids p in PoidsDroite.Values)
            {
                if (p.Unknow)
                    DX += p;
                else
                    DC += p;
            }

            GX *= S;
            GC *= S;
            DX *= S;
            DC *= S;

            PoidsAll.Clear();
            PoidsGauche.Clear();
            PoidsDroite.Clear();
            canvas.Children.Clear();


            if (GX.PoidNum != 0)
            {
                AddPoids(new EquationCoef(GX));
                PoidsGauche.Add(PoidsAll.Last().Key, PoidsAll.Last().Value);
            }
            if (GC.PoidNum != 0)
            {
                AddPoids(new EquationCoef(GC));
                PoidsGauche.Add(PoidsAll.Last().Key, PoidsAll.Last().Value);
            }
            if (DX.PoidNum != 0)
            {
                AddPoids(new EquationCoef(DX));
                PoidsDroite.Add(PoidsAll.Last().Key, PoidsAll.Last().Value);
            }
            if (DC.PoidNum != 0)
            {
                AddPoids(new EquationCoef(DC));
                PoidsDroite.Add(PoidsAll.Last().Key, PoidsAll.Last().Value);
            }
            // CheckNewEquation shows "*S" under each term when the level balance is checked next.
            IsMutiple = 1;
            CoefMultiple = S;


            ReajusteBalance();
        }

        private void Divide_Click(object sender, RoutedEventArgs e)
        {
            double S = (double)DivideCoef.Value.Value;
            // Dividing by 0 would give infinite weights and a beam that cannot be drawn.
            if (S == 0)
                return;

            // Same rebuild as Multiply_Click, dividing each pan's sums of x and constant weights
            // by S.
            Poids GX = new Poids { PoidNum = 0, Unknow = true };
            Poids GC = new Poids { PoidNum = 0, Unknow = false };
            Poids DX = new Poids { PoidNum = 0, Unknow = true };
            Poids DC = new Poids { PoidNum = 0, Unknow = false };

            foreach (Poids p in PoidsGauche.Values)
            {
                if (p.Unknow)
                    GX += p;
                else
                    GC += p;
            }

            foreach (Poids p in PoidsDroite.Values)
            {
                if (p.Unknow)
                    DX += p;
                else
                    DC += p;
            }

            GX /= S;
            GC /= S;
            DX /= S;
            DC /= S;



            PoidsAll.Clear();
            PoidsGauche.Clear();
            PoidsDroite.Clear();
            canvas.Children.Clear();


            if (GX.PoidNum != 0)
            {
                AddPoids(new EquationCoef(GX));
                PoidsGauche.Add(PoidsAll.Last().Key, PoidsAll.Last().Value);
            }
            if (GC.PoidNum != 0)
            {
                AddPoids(new EquationCoef(GC));
                PoidsGauche.Add(PoidsAll.Last().Key, PoidsAll.Last().Value);
            }
            if (DX.PoidNum != 0)
            {
                AddPoids(new EquationCoef(DX));
                PoidsDroite.Add(PoidsAll.Last().Key, PoidsAll.Last().Value);
            }
            if (DC.PoidNum != 0)
            {
                AddPoids(new EquationCoef(DC));
                PoidsDroite.Add(PoidsAll.Last().Key, PoidsAll.Last().Value);
            }

            // Marks the next step row to show "/S" under each term.
            IsMutiple = 2;
            CoefMultiple = S;


            ReajusteBalance();
        }

        /// <summary>
        /// Button Parameter
        /// </summary>
        private void Main_Parametre_Click(object sender, RoutedEventArgs e)
        {
            
            // The options window gets the same Settings object and is modal, so it is saved on
            // closing like any other change.
            Option ParameterWindow = new Option(Settings);
            ParameterWindow.ShowDialog();
        }

        /// <summary>
        /// Button about
        /// </summary>
        private void Main_Info_Click(object sender, RoutedEventArgs e)
        {
            APropos WindowInfo = new APropos
            {
                Year = Year,
                Version = Version
            };
            // Reassigne is called after Year and Version are set, before the window is shown.
            WindowInfo.Reassigne();
            WindowInfo.ShowDialog();
        }
    }

}
