// ThreadingMain.GenericTask is a nested namespace; the files that write GenericTask.X only import ThreadingMain.
global using GenericTask = ThreadingMain.GenericTask;
