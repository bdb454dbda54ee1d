public delegate void CollectEventHandler(Collectible sender, Player collector);
