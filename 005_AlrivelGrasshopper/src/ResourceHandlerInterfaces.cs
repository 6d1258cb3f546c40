/*
 * Contracts for resource handlers: loading and saving a project and mapping a path to string
 * lists, building a preview control from a resource file, and exposing loaded images by key.
 */
using System;
using System.Collections.Generic;

namespace Alrivel.Grasshopper
{
    public interface IProjectHandler
    {
        void LoadProject(String projectFile);
        void SaveProject(String projectFile);
        Dictionary<String, List<String>> CreateNavigationTree(String filepath);
    }

    public interface IPreviewResourceHandler
    {
        System.Windows.Forms.Control LoadControl(String resourceFile);
    }

    public interface IImageResourcHandler
    {
        Dictionary<string, System.Drawing.Image> LoadedImages { get; }
    }
}
