/*
 * Carries the state of a selection dialog: item names, bearings, display flags and the current
 * selection with its point and direction. The derived class pairs each name with a file path at
 * the same index, so Names and Files must stay parallel arrays. UpdateSel_AndGetSelectedFiles
 * records a new selection and returns the matching names and files. AppendSelectedNamesFiles_From
 * merges another instance's selected entries onto the end and extends the selection to cover them.
 * Both methods throw when Files is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ExpertMath;
using static ExpertMath.MathLib;

namespace ExpertView
{
    public class InputBoxParams
    {
        public string[] Names;
        public List<Bearing> Bearings;
        public bool HideBearPosition;
        public bool SingleSelection;
        public int[] SelectedIndexes;
        public string SelectedPoint;
        public Direction SelectedDirection;

        /// <summary>
        /// selectedIndexes defaults to null. AppendSelectedNamesFiles_From treats a null base
        /// selection as empty, but it needs the other instance's SelectedIndexes to be set.
        /// </summary>
        public InputBoxParams(string[] names, List<Bearing> bearings, bool hideBearPosition, int[] selectedIndexes = null, bool singleSelection = false, string selectedPoint = null, Direction selectedDirection = Direction.FROM_PDP)
        {
            Names = names;
            Bearings = bearings;
            HideBearPosition = hideBearPosition;
            SingleSelection = singleSelection;
            SelectedIndexes = selectedIndexes;
            SelectedPoint = selectedPoint;
            SelectedDirection = selectedDirection;
        }
    }


    public class InputBoxParams_WithFiles : InputBoxParams
    {
        public string[] Files;
        public string UnitPath;

        public InputBoxParams_WithFiles(string[] names, string[] files, List<Bearing> bearings, bool hideBearPosition, int[] selectedIndexes = null, bool singleSelection = false, string selectedPoint = null, Direction selectedDirection = Direction.FROM_PDP, string unitPath = null)
            : base(names, bearings, hideBearPosition, selectedIndexes, singleSelection, selectedPoint, selectedDirection)
        {
            Files = files;
            UnitPath = unitPath;
        }
        // Без выбранной точки и направления (Тренд)
        public void UpdateSel_AndGetSelectedFiles(int[] inputWindowSelectedIndexes, out string[] names, out string[] files)
        {
            // Stores a null point and direction FROM_PDP, so earlier values of those fields are
            // reset on every call.
            UpdateSel_AndGetSelectedFiles(inputWindowSelectedIndexes, null, Direction.FROM_PDP, out names, out files);
        }
        // С выбранной точкой и направлением (Гистограмма)
        public void UpdateSel_AndGetSelectedFiles(int[] inputWindowSelectedIndexes, string selectedPoint, Direction selectedDirection, out string[] names, out string[] files)
        {
            if (Files == null) throw new Exception("Files == null, InputBoxParams.UpdateSel_AndGetSelectedFilenames() can't work");

            // Each selected index i fills position j of the outputs in the order given. With Names
            // {a, b, c} and indexes {2, 0}, the result is names {c, a} plus the matching files. An
            // index outside Names or Files throws IndexOutOfRangeException.
            names = new string[inputWindowSelectedIndexes.Length];
            files = new string[inputWindowSelectedIndexes.Length];

            // The caller's array is kept by reference.
            SelectedIndexes = inputWindowSelectedIndexes;

            int j = 0;
            foreach (int i in inputWindowSelectedIndexes)
            {
                names[j] = Names[i];
                files[j] = Files[i];
                j++;
            }

            SelectedPoint = selectedPoint;
            SelectedDirection = selectedDirection;
        }

        public void AppendSelectedNamesFiles_From(InputBoxParams_WithFiles ibpf, string unitPath, int[] baseFormSelectedIndexes)
        {
            if (Files == null) throw new Exception("Files == null, InputBoxParams.AppendSelectedNamesFiles_From() can't work");
            List<string> names = new List<string>();
            List<string> files = new List<string>();

            names.AddRange(Names);
            files.AddRange(Files);

            // Appended names get the last segment of unitPath as a prefix, joined with " / ", so
            // entries taken from another unit stay distinguishable.
            string appendPrefix = System.IO.Path.GetFileName(unitPath);

            // ibpf.SelectedIndexes must be non-null, because foreach over null throws
            // NullReferenceException.
            foreach (int i in ibpf.SelectedIndexes)
            {
                names.Add(appendPrefix + " / " + ibpf.Names[i]);
                files.Add(ibpf.Files[i]);
            }


            List<int> newSelectedIndexes = baseFormSelectedIndexes != null ? baseFormSelectedIndexes.ToList() : new List<int>();
            // Appended entries start at the old Names.Length, which is why this runs before Names
            // is replaced. Example: with 3 existing names, base selection {1} and 2 items selected
            // in ibpf, the new selection is {1, 3, 4}.
            newSelectedIndexes.AddRange(Enumerable.Range(Names.Length, ibpf.SelectedIndexes.Length));

            SelectedIndexes = newSelectedIndexes.ToArray();
            Names = names.ToArray();
            Files = files.ToArray();
        }
    }
}
